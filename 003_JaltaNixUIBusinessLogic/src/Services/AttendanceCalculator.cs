using JaltaNix.Data.Models;
using JaltaNix.Utilities;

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
