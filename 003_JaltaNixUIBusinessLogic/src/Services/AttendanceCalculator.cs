using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Services;

/// <summary>
/// Constantes compartidas entre el preview y el guardado de asistencias.
/// </summary>
public static class AttendanceCalculator
{
    public const string DiaFestivo = "Día festivo";
    public const string LlegoTarde = "Llego tarde";
    public const string FaltaTiempo = "Falta tiempo";
    public const string SobraTiempo = "Sobra tiempo";
    public const string Incompleto = "Incompleto";

    private static readonly TimeSpan OneDay = new TimeSpan(24, 0, 0);

    /// <summary>
    /// Un día por empleado y fecha con ponches (nom_ponchex) entre from y to: los ponches se toman
    /// en pares entrada–salida; lo esperado sale del detalle del horario para ese día (el del
    /// ponche, o si no el del empleado), descontando el descanso. Llega tarde quien ponchó su
    /// entrada después del inicio de labor más la flexibilidad (si el horario es flexible); en
    /// día festivo no se espera nada. Un número impar de ponches deja el día incompleto.
    /// </summary>
    public static async Task<List<AttendanceDay>> CalculateAsync(JaltanixContext db, string cia, DateOnly from,
        DateOnly to, string? empCod, CancellationToken ct = default)
    {
        var punches = await db.NomPonchexes.AsNoTracking()
            .Where(p => p.CiaCodigo == cia && p.Fecha >= from && p.Fecha <= to
                        && (string.IsNullOrEmpty(empCod) || p.EmpCod == empCod))
            .Select(p => new { p.EmpCod, p.Fecha, p.Hora, p.IdHorario, p.NomEmpleado!.EmpNom, EmpHorario = p.NomEmpleado.IdHorario })
            .ToListAsync(ct);
        var schedules = await db.EmpHorarios.AsNoTracking().Include(h => h.EmpHorariosDetalles).ToDictionaryAsync(h => h.Id, ct);
        var holidays = (await db.DiasFestivos.Where(f => f.Fecha >= from && f.Fecha <= to).Select(f => f.Fecha).ToListAsync(ct)).ToHashSet();
        var policy = await db.Configuraciones.AsNoTracking().Where(c => c.CiaCodigo == cia)
            .Select(c => new { c.InicioHorasNocturnas, c.FinHorasNocturnas }).FirstOrDefaultAsync(ct);
        (TimeSpan From, TimeSpan To)? night = string.IsNullOrWhiteSpace(policy?.InicioHorasNocturnas) || string.IsNullOrWhiteSpace(policy.FinHorasNocturnas)
            ? null : (ConvertirHora(policy.InicioHorasNocturnas), ConvertirHora(policy.FinHorasNocturnas));

        return punches.GroupBy(p => (p.EmpCod, p.Fecha)).OrderBy(g => g.Key.EmpCod).ThenBy(g => g.Key.Fecha).Select(g =>
        {
            var first = g.First();
            var times = g.Select(p => ConvertirHora(p.Hora)).Order().ToList();
            var schedule = schedules.GetValueOrDefault(first.IdHorario ?? first.EmpHorario ?? 0);
            var dayName = DayName(g.Key.Fecha.ToDateTime(TimeOnly.MinValue));
            var detail = schedule?.EmpHorariosDetalles.FirstOrDefault(d => d.EmpDias?.Trim() == dayName
                && !string.IsNullOrWhiteSpace(d.InicioLabor) && !string.IsNullOrWhiteSpace(d.FinalLabor));
            var isHoliday = holidays.Contains(g.Key.Fecha);
            var isComplete = times.Count % 2 == 0;
            var incidents = new List<string>();

            var ranges = times.Chunk(2).Select(r => r.Length == 2 ? $"{r[0]:hh\\:mm}–{r[1]:hh\\:mm}" : $"{r[0]:hh\\:mm}–").ToList();
            var worked = times.Chunk(2).Where(r => r.Length == 2).Aggregate(TimeSpan.Zero, (t, r) => t + Span(r[0], r[1]));
            var expected = TimeSpan.Zero;
            var late = 0;
            if (detail != null && !isHoliday)
            {
                var start = ConvertirHora(detail.InicioLabor);
                expected = Span(start, ConvertirHora(detail.FinalLabor));
                if (!string.IsNullOrWhiteSpace(detail.InicioDescanso) && !string.IsNullOrWhiteSpace(detail.FinalDescanso))
                    expected -= Span(ConvertirHora(detail.InicioDescanso), ConvertirHora(detail.FinalDescanso));
                var tolerance = schedule!.Flexible ? schedule.FlexibilidadEntrada ?? 0 : 0;
                if ((times[0] - start).TotalMinutes > tolerance) late = (int)(times[0] - start).TotalMinutes;
            }

            if (isHoliday) incidents.Add(DiaFestivo);
            if (late > 0) incidents.Add(LlegoTarde);
            if (!isComplete) incidents.Add(Incompleto);
            else if (worked < expected) incidents.Add(FaltaTiempo);
            else if (worked > expected) incidents.Add(SobraTiempo);

            return new AttendanceDay(g.Key.EmpCod!, first.EmpNom, g.Key.Fecha, dayName, schedule?.NomHorario,
                ranges, isComplete, isHoliday, expected, worked, late, incidents)
            {
                Night = night is { } window ? times.Chunk(2).Where(r => r.Length == 2)
                    .Aggregate(TimeSpan.Zero, (t, r) => t + Overlap(r[0], r[1], window.From, window.To)) : TimeSpan.Zero,
            };
        }).ToList();
    }

    /// <summary>How much of start–end lies inside the window from–to (either may pass midnight).</summary>
    private static TimeSpan Overlap(TimeSpan start, TimeSpan end, TimeSpan from, TimeSpan to)
    {
        var total = TimeSpan.Zero;
        var stop = start + Span(start, end);
        foreach (var shift in new[] { -OneDay, TimeSpan.Zero, OneDay })
        {
            TimeSpan open = from + shift, close = open + Span(from, to);
            var overlap = (stop < close ? stop : close) - (start > open ? start : open);
            if (overlap > TimeSpan.Zero) total += overlap;
        }
        return total;
    }

    /// <summary>From start to end, past midnight when end is earlier.</summary>
    private static TimeSpan Span(TimeSpan start, TimeSpan end) => end >= start ? end - start : end + OneDay - start;

    /// <summary>
    /// Nombre en español del día de la semana de la fecha.
    /// </summary>
    public static string DayName(DateTime fecha)
    {
        // The default arm cannot be reached, since DayOfWeek has only these seven values.
        return fecha.DayOfWeek switch
        {
            DayOfWeek.Monday => "Lunes",
            DayOfWeek.Tuesday => "Martes",
            DayOfWeek.Wednesday => "Miércoles",
            DayOfWeek.Thursday => "Jueves",
            DayOfWeek.Friday => "Viernes",
            DayOfWeek.Saturday => "Sábado",
            DayOfWeek.Sunday => "Domingo",
            _ => string.Empty
        };
    }

    /// <summary>
    /// Convierte un string de hora a TimeSpan, aceptando formatos de 12h y 24h.
    /// </summary>
    private static TimeSpan ConvertirHora(string? hora)
    {
        // Lower-casing lets "PM" and "Pm" match the am/pm checks below.
        var cleaned = Hours.LimpiarHora(hora).Trim().ToLower();

        // This conversion has to run before TimeSpan.Parse, which throws FormatException on text
        // carrying an am/pm suffix.
        if (cleaned.Contains("am") || cleaned.Contains("pm"))
            cleaned = Hours.ConvertirHora12hA24h(cleaned);

        // A bare 24-hour value such as "13:05" reaches here unchanged and parses as 13 h 5 min.
        var timeSpan = TimeSpan.Parse(cleaned);

        // This only fires if the marker is still in the text; then "1:30 pm" becomes 13:30 and
        // "12:15 am" becomes zero.
        if (cleaned.Contains("pm") && timeSpan.Hours < 12)
            timeSpan = timeSpan.Add(new TimeSpan(12, 0, 0));
        else if (cleaned.Contains("am") && timeSpan.Hours == 12)
            timeSpan = TimeSpan.Zero;

        return timeSpan;
    }
}

/// <summary>
/// Conjunto de datos de catálogo precargados de un <c>NomEmpleado</c>.
/// </summary>
public sealed class EmployeePlaceholderData
{
    public NomEmpleado? Employee { get; init; }
    /// <summary>
    /// Names default to empty so a record without a catalogue match yields "" rather than null.
    /// </summary>
    public string DepartmentName { get; init; } = string.Empty;
    public string TipoSangreName { get; init; } = string.Empty;
    public string AfpName { get; init; } = string.Empty;
    public string ArsName { get; init; } = string.Empty;
    public string BancoName { get; init; } = string.Empty;
    public string TipoNominaName { get; init; } = string.Empty;
    public string CargoName { get; init; } = string.Empty;
    public string OwnerName { get; init; } = string.Empty;
}
