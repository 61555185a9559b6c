/*
 * Computes HR dashboard figures for the employees a DashboardFilter selects: monthly hires and
 * exits with a turnover percentage, exit reasons and how soon exits came after hiring, tenure and
 * age bands of active employees, and lists of vacation requests, medical leaves and salary
 * changes. The rotation and exit methods share an in-memory list of movements built by
 * LoadMovementsAsync, where an inactive employee's exit date is the separation date or else the
 * settlement date. Each query opens and disposes its own JaltanixContext, so the methods can be
 * called in any order. The detail methods turn the same results into DataTables with Spanish
 * headers and dates as midnight DateTime values. Tenure and age are measured at the earlier of the
 * period end and today.
 */
using System.Data;
using System.Globalization;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>
/// HR dashboard queries: rotation, exit quality, tenure, age pyramid, vacation requests,
/// medical leaves and salary changes, plus their detail tables.
/// </summary>
public static class HrDashboardQueries
{
    /// <summary>
    /// Value of EmpAct that marks an employee as active; any other value makes LoadMovementsAsync
    /// treat the employee as gone and look for an exit date.
    /// </summary>
    private const char Activo = 'A';
    /// <summary>
    /// Values of SolEstado; 'A' matches Activo only by coincidence, since the two constants test
    /// different columns.
    /// </summary>
    private const char VacacionPorAprobar = 'P';
    private const char VacacionAprobada = 'A';

    /// <summary>An employee counts as an early exit when it lasted fewer than this many days (3 months).</summary>
    public const int EarlyExitDays = 90;

    /// <summary>Maximum number of reasons charted; the remainder is grouped as "Otras razones".</summary>
    private const int MaxReasons = 6;

    /// <summary>
    /// Label ReasonName returns when an exit has no reason id, an unknown id or a blank
    /// description.
    /// </summary>
    private const string NoReason = "Sin razón registrada";
    /// <summary>
    /// Culture for the month labels of the rotation series, so "MMM yy" uses Spanish month
    /// abbreviations.
    /// </summary>
    private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

    /// <summary>Hires, exits and turnover per month for the last <paramref name="months"/> months.</summary>
    public static async Task<RotationData> GetRotationAsync(DashboardFilter filter, int months, CancellationToken ct)
    {
        // Brings every filtered employee, active or not, into memory; all counts below run on this
        // list.
        var employees = await LoadMovementsAsync(filter, ct);
        // First day of the period's last month, which anchors the monthly series.
        var lastMonth = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);

        // Yields months first-of-month dates ending at lastMonth: with months = 3 and the period
        // ending in month M, i = 0, 1, 2 gives M-2, M-1 and M. Zero gives an empty series and a
        // negative count makes Enumerable.Range throw.
        var series = Enumerable.Range(0, months)
            .Select(i => lastMonth.AddMonths(i + 1 - months))
            .Select(month => new RotationMonth(
                month,
                month.ToString("MMM yy", Spanish),
                employees.Count(e => SameMonth(e.Hired, month)),
                employees.Count(e => e.Exit is { } exit && SameMonth(exit, month))))
            .ToList();

        // Average headcount between the day before the period and its last day.
        int hires = employees.Count(e => e.Hired >= filter.PeriodStart && e.Hired <= filter.PeriodEnd);
        // Both period bounds are inclusive, for hires as well as exits.
        int exits = employees.Count(e => e.Exit is { } exit
                                         && exit >= filter.PeriodStart && exit <= filter.PeriodEnd);
        // Counts employees on staff at the end of a day: hired by then and either still active or
        // leaving later; someone whose exit falls on that date is no longer counted.
        int HeadcountAt(DateOnly date) => employees.Count(e =>
            e.Hired <= date && (e.IsActive || e.Exit is { } exit && exit > date));

        // Average of the opening headcount (the day before the period starts) and the closing one;
        // e.g. 40 and 44 give 42.
        decimal average = (decimal)(HeadcountAt(filter.PeriodStart.AddDays(-1)) + HeadcountAt(filter.PeriodEnd)) / 2;
        // With 3 exits and an average of 42, 3 / 42 * 100 = 7.14 rounds to 7.1; the zero check
        // avoids dividing by an empty staff.
        decimal turnover = average == 0 ? 0 : Math.Round(exits / average * 100, 1);

        return new RotationData(series, hires, exits, turnover);
    }

    /// <summary>Reasons for the exits of the last <paramref name="months"/> months and how early they happened.</summary>
    public static async Task<ExitQualityData> GetExitQualityAsync(DashboardFilter filter, int months, CancellationToken ct)
    {
        var employees = await LoadMovementsAsync(filter, ct);
        var reasons = await LoadReasonNamesAsync(ct);

        // Builds the window from the first day of the oldest month to the last day of the end
        // month, so months = 6 covers six whole calendar months even when PeriodEnd is mid-month.
        var lastMonth = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);
        var from = lastMonth.AddMonths(1 - months);
        var to = lastMonth.AddMonths(1).AddDays(-1);

        var exits = employees
            .Where(e => e.Exit is { } exit && exit >= from && exit <= to)
            .ToList();

        // Grouping by the resolved name merges ids with the same description and gathers all
        // reasonless exits under NoReason; the largest groups come first.
        var byReason = exits
            .GroupBy(e => ReasonName(reasons, e.ReasonId))
            .Select(g => new CategoryCount(g.Key, g.Count()))
            .OrderByDescending(c => c.Count)
            .ToList();

        // With more reasons than MaxReasons, the top five stay and the rest are summed into one
        // bar, so eight reasons chart as six.
        if (byReason.Count > MaxReasons)
        {
            var top = new List<CategoryCount>();
            top.AddRange(byReason.Take(MaxReasons - 1));
            top.Add(new CategoryCount("Otras razones", byReason.Skip(MaxReasons - 1).Sum(c => c.Count)));
            byReason = top;
        }

        // Exits before the first anniversary of hire; this count also includes the early exits
        // counted on the next line.
        int toCut = exits.Count(e => e.Exit is { } exit && exit < e.Hired.AddYears(1));
        // Exit is never null here because the filter above kept only employees with an exit date.
        int early = exits.Count(e => e.Exit!.Value.DayNumber - e.Hired.DayNumber < EarlyExitDays);

        return new ExitQualityData(byReason, exits.Count, toCut, early);
    }

    /// <summary>Active employees grouped by years with the company.</summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetTenureAsync(DashboardFilter filter, DateOnly today, CancellationToken ct)
    {
        await using var db = new JaltanixContext();
        // The earlier of the period end and today, so a period reaching into the future is
        // measured as of today.
        var reference = ReferenceDate(filter, today);

        var hireDates = await EmployeeDashboardQueries.ActiveEmployees(db, filter)
            .Select(e => e.EmpFechai)
            .ToListAsync(ct);

        // Hires dated after the reference date are dropped so no one gets a negative tenure.
        var years = hireDates
            .Where(d => d <= reference)
            .Select(d => FullYears(d, reference))
            .ToList();

        // Bands are half-open [From, To): exactly one full year falls in "1–3", and 4 years 11
        // months counts as 4 and falls in "3–5".
        var bands = new (string Label, int From, int To)[]
        {
            ("< 1", 0, 1),
            ("1–3", 1, 3),
            ("3–5", 3, 5),
            ("5–10", 5, 10),
            ("> 10", 10, int.MaxValue)
        };

        return bands
            .Select(b => new CategoryCount(b.Label, years.Count(y => y >= b.From && y < b.To)))
            .ToList();
    }

    /// <summary>Age bands of the pyramid; the last band is an open "55 +".</summary>
    private static readonly (string Label, int From, int To)[] AgeBands =
    {
        ("< 25", 0, 25),
        ("25–34", 25, 35),
        ("35–44", 35, 45),
        ("45–54", 45, 55),
        ("55 +", 55, int.MaxValue)
    };

    /// <summary>Active employees split by gender, per age band. Employees without a birth date are left out.</summary>
    public static async Task<IReadOnlyList<AgeBand>> GetAgePyramidAsync(DashboardFilter filter, DateOnly today, CancellationToken ct)
    {
        await using var db = new JaltanixContext();
        var reference = ReferenceDate(filter, today);

        // Birth dates are filtered and fetched in the query; ages are computed in memory because
        // FullYears cannot run in SQL.
        var people = (await EmployeeDashboardQueries.ActiveEmployees(db, filter)
                .Where(e => e.EmpFechan != null)
                .Select(e => new { Birth = e.EmpFechan!.Value, e.EmpSex })
                .ToListAsync(ct))
            .Select(p => new { Age = FullYears(p.Birth, reference), p.EmpSex })
            .ToList();

        // Only EmpSex values 'M' and 'F' are counted, so employees with any other value appear in
        // no band.
        return AgeBands
            .Select(b => new AgeBand(
                b.Label,
                people.Count(p => p.EmpSex == 'M' && p.Age >= b.From && p.Age < b.To),
                people.Count(p => p.EmpSex == 'F' && p.Age >= b.From && p.Age < b.To)))
            .ToList();
    }

    /// <summary>Vacation requests awaiting approval, plus approved ones still in the future.</summary>
    public static async Task<IReadOnlyList<VacationRequestInfo>> GetVacationRequestsAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // The join on company and employee code keeps only requests of employees ActiveEmployees
        // returns for the filter.
        var rows = await db.NomSolicitudVacaciones.AsNoTracking()
            .Join(EmployeeDashboardQueries.ActiveEmployees(db, filter),
                v => new { v.CiaCodigo, v.EmpCod },
                e => new { e.CiaCodigo, e.EmpCod },
                (v, e) => new { v, e })
            .Where(x => x.v.SolEstado == VacacionPorAprobar
                        || x.v.SolEstado == VacacionAprobada && x.v.FechaFinal >= filter.PeriodStart)
            .Select(x => new
            {
                x.e.EmpCod, x.e.EmpNom,
                x.v.FechaInicial, x.v.FechaFinal, x.v.Dias, x.v.SolEstado, x.v.FechaAdd
            })
            .ToListAsync(ct);

        // Sorting runs in memory after the fetch: pending requests first, then by start date.
        return rows
            .OrderBy(v => v.SolEstado == VacacionPorAprobar ? 0 : 1)  // por aprobar first
            .ThenBy(v => v.FechaInicial)
            .Select(v => new VacationRequestInfo(v.EmpCod?.Trim(), v.EmpNom?.Trim(),
                v.FechaInicial, v.FechaFinal, v.Dias, v.SolEstado, v.FechaAdd))
            .ToList();
    }

    /// <summary>Medical leaves that overlap the period, oldest first.</summary>
    public static async Task<IReadOnlyList<MedicalLeaveInfo>> GetMedicalLeavesAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Uses Employees rather than ActiveEmployees, so leaves of employees no longer active are
        // listed as well.
        var rows = await db.NomLicenciasMedicas.AsNoTracking()
            .Join(EmployeeDashboardQueries.Employees(db, filter),
                l => new { l.CiaCodigo, l.EmpCod },
                e => new { e.CiaCodigo, e.EmpCod },
                (l, e) => new { l, e })
            .Where(x => x.l.LicFechaInicial <= filter.PeriodEnd && x.l.LicFechaFinal >= filter.PeriodStart)
            .OrderBy(x => x.l.LicFechaInicial)
            .Select(x => new
            {
                x.e.EmpCod, x.e.EmpNom,
                Tipo = x.l.IdTipoLicenciaNavigation!.TipoLicNombre,
                x.l.LicFechaInicial, x.l.LicFechaFinal, x.l.LicDias
            })
            .ToListAsync(ct);

        // The database order is kept; only the text fields are trimmed.
        return rows
            .Select(l => new MedicalLeaveInfo(l.EmpCod?.Trim(), l.EmpNom?.Trim(), l.Tipo?.Trim(),
                l.LicFechaInicial, l.LicFechaFinal, l.LicDias))
            .ToList();
    }

    /// <summary>Salary changes made during the period, most recent first.</summary>
    public static async Task<IReadOnlyList<SalaryChangeInfo>> GetSalaryChangesAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        var rows = await db.NomEmpsueldos.AsNoTracking()
            .Join(EmployeeDashboardQueries.Employees(db, filter),
                s => new { s.CiaCodigo, s.EmpCod },
                e => new { e.CiaCodigo, e.EmpCod },
                (s, e) => new { s, e })
            .Where(x => x.s.EmpsFecha >= filter.PeriodStart && x.s.EmpsFecha <= filter.PeriodEnd)
            .OrderByDescending(x => x.s.EmpsFecha)
            .Select(x => new
            {
                x.e.EmpCod, x.e.EmpNom,
                x.s.EmpsFecha, x.s.EmpsActual, x.s.EmpsNuevo, x.s.EmpsMotivo
            })
            .ToListAsync(ct);

        return rows
            .Select(s => new SalaryChangeInfo(s.EmpCod?.Trim(), s.EmpNom?.Trim(), s.EmpsFecha, s.EmpsActual, s.EmpsNuevo, s.EmpsMotivo?.Trim()))
            .ToList();
    }

    /// <summary>Detalle de las altas y bajas del período, por orden de fecha.</summary>
    public static async Task<DataTable> GetRotationDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var employees = await LoadMovementsAsync(filter, ct);

        await using var db = new JaltanixContext();
        var departments = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

        var table = new DataTable("Altas y bajas");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Departamento", typeof(string));
        table.Columns.Add("Movimiento", typeof(string));
        table.Columns.Add("Fecha", typeof(DateTime));

        bool InPeriod(DateOnly? date) =>
            date is { } d && d >= filter.PeriodStart && d <= filter.PeriodEnd;

        // An employee hired and leaving within the period yields two rows; OrderBy is stable, so
        // on the same date the Alta row stays before the Baja row.
        var movements = employees
            .Where(e => InPeriod(e.Hired)).Select(e => (e, Kind: "Alta", Date: e.Hired))
            .Concat(employees.Where(e => InPeriod(e.Exit)).Select(e => (e, Kind: "Baja", Date: e.Exit!.Value)))
            .OrderBy(m => m.Date);

        // Department codes are shown as names through NameOrCode; dates become DateTime at
        // midnight to suit the column type.
        foreach (var (e, kind, date) in movements)
            table.Rows.Add(e.EmpCod, e.EmpNom, EmployeeDashboardQueries.NameOrCode(departments, e.DepCodigo),
                kind, date.ToDateTime(TimeOnly.MinValue));

        return table;
    }

    /// <summary>Detalle de las salidas de los últimos <paramref name="months"/> meses, con la razón y lo temprano de la salida.</summary>
    public static async Task<DataTable> GetExitDetailAsync(DashboardFilter filter, int months, CancellationToken ct)
    {
        var employees = await LoadMovementsAsync(filter, ct);

        await using var db = new JaltanixContext();
        var departments = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);
        var reasons = await LoadReasonNamesAsync(ct);

        // Same window as GetExitQualityAsync, so the row count matches its exit total.
        var lastMonth = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);
        var from = lastMonth.AddMonths(1 - months);
        var to = lastMonth.AddMonths(1).AddDays(-1);

        var table = new DataTable("Salidas");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Departamento", typeof(string));
        table.Columns.Add("Ingreso", typeof(DateTime));
        table.Columns.Add("Salida", typeof(DateTime));
        table.Columns.Add("Razón", typeof(string));
        table.Columns.Add("Meses en la empresa", typeof(decimal));
        table.Columns.Add("Salida temprana", typeof(string));

        var exits = employees
            .Where(e => e.Exit is { } exit && exit >= from && exit <= to)
            .OrderByDescending(e => e.Exit);

        foreach (var e in exits)
        {
            int days = e.Exit!.Value.DayNumber - e.Hired.DayNumber;
            // Unlike the chart counts, these labels are exclusive: under 90 days wins, otherwise
            // before the first anniversary, otherwise No.
            string early = days < EarlyExitDays ? "Menos de 90 días"
                : e.Exit.Value < e.Hired.AddYears(1) ? "Menos de 1 año"
                : "No";
            // Months use an average month of 30.44 days: 200 days gives 6.57, shown as 6.6.
            table.Rows.Add(e.EmpCod, e.EmpNom, EmployeeDashboardQueries.NameOrCode(departments, e.DepCodigo),
                e.Hired.ToDateTime(TimeOnly.MinValue), e.Exit.Value.ToDateTime(TimeOnly.MinValue),
                ReasonName(reasons, e.ReasonId), Math.Round(days / 30.44m, 1), early);
        }

        return table;
    }

    /// <summary>Detalle de las solicitudes de vacaciones por aprobar y aprobadas vigentes.</summary>
    public static async Task<DataTable> GetVacationDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var table = new DataTable("Vacaciones");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Estado", typeof(string));
        table.Columns.Add("Desde", typeof(DateTime));
        table.Columns.Add("Hasta", typeof(DateTime));
        table.Columns.Add("Días", typeof(decimal));
        table.Columns.Add("Solicitada", typeof(DateTime));

        // Reuses GetVacationRequestsAsync, so rows keep its order; anything not pending is
        // labelled Aprobada, since that query returns only the two states.
        foreach (var v in await GetVacationRequestsAsync(filter, ct))
            table.Rows.Add(v.EmpCod, v.EmpNom, v.Status == VacacionPorAprobar ? "Por aprobar" : "Aprobada",
                v.Start.ToDateTime(TimeOnly.MinValue), v.End.ToDateTime(TimeOnly.MinValue), v.Days,
                v.RequestedOn.ToDateTime(TimeOnly.MinValue));

        return table;
    }

    /// <summary>Detalle de las licencias médicas del período.</summary>
    public static async Task<DataTable> GetMedicalLeaveDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var table = new DataTable("Licencias");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Tipo", typeof(string));
        table.Columns.Add("Desde", typeof(DateTime));
        table.Columns.Add("Hasta", typeof(DateTime));
        table.Columns.Add("Días", typeof(decimal));

        // Reuses GetMedicalLeavesAsync with its oldest-first order.
        foreach (var l in await GetMedicalLeavesAsync(filter, ct))
            table.Rows.Add(l.EmpCod, l.EmpNom, l.TypeName,
                l.Start.ToDateTime(TimeOnly.MinValue), l.End.ToDateTime(TimeOnly.MinValue), l.Days);

        return table;
    }

    /// <summary>Detalle de los cambios de sueldo del período.</summary>
    public static async Task<DataTable> GetSalaryChangeDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var table = new DataTable("Cambios de sueldo");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Fecha", typeof(DateTime));
        table.Columns.Add("Sueldo anterior", typeof(decimal));
        table.Columns.Add("Sueldo nuevo", typeof(decimal));
        table.Columns.Add("Variación %", typeof(decimal));
        table.Columns.Add("Motivo", typeof(string));

        // A missing percentage is written as DBNull so the decimal column holds an empty cell
        // instead of failing on null.
        foreach (var s in await GetSalaryChangesAsync(filter, ct))
            table.Rows.Add(s.EmpCod, s.EmpNom, s.Date.ToDateTime(TimeOnly.MinValue), s.OldSalary, s.NewSalary,
                s.Percent is { } percent ? Math.Round(percent, 2) : (object)DBNull.Value, s.Reason);

        return table;
    }

    // --- Helpers -------------------------------------------------------------

    /// <summary>An employee's hire date and, when no longer active, the exit date and its reason.</summary>
    private sealed record Movement(
        string? EmpCod,
        string? EmpNom,
        string? DepCodigo,
        DateOnly Hired,
        bool IsActive,
        DateOnly? Exit,
        int? ReasonId);

    /// <summary>
    /// Builds the shared movement list: one entry per filtered employee with hire date, active
    /// flag, exit date and separation reason id.
    /// </summary>
    private static async Task<List<Movement>> LoadMovementsAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // The cast to int? lets an employee with no settlement row give a null reason instead of
        // failing the projection.
        var rows = await EmployeeDashboardQueries.Employees(db, filter)
            .Select(e => new
            {
                e.EmpCod, e.EmpNom, e.DepCodigo, e.EmpFechai, e.EmpAct, e.EmpFechas,
                FecLiq = e.NomLiquidacion!.FecLiq, IdRazon = (int?)e.NomLiquidacion!.IdRazon
            })
            .ToListAsync(ct);

        // Active employees never get an exit date; inactive ones take EmpFechas, else the
        // settlement date, and with neither they drop out of headcounts and exit counts alike.
        // Reason ids of zero or below become null.
        return rows
            .Select(e => new Movement(
                e.EmpCod?.Trim(),
                e.EmpNom?.Trim(),
                e.DepCodigo,
                e.EmpFechai,
                e.EmpAct == Activo,
                e.EmpAct == Activo ? null : (e.EmpFechas ?? e.FecLiq),
                e.IdRazon > 0 ? e.IdRazon : null))
            .ToList();
    }

    /// <summary>Id → Descripcion of every separation reason.</summary>
    private static async Task<Dictionary<int, string>> LoadReasonNamesAsync(CancellationToken ct)
    {
        await using var db = new JaltanixContext();
        // Loads the whole reason table as a lookup; each caller loads it once per call.
        return await db.RazonLiquidacions.AsNoTracking().ToDictionaryAsync(r => r.Id, r => r.Descripcion, ct);
    }

    /// <summary>
    /// Returns the trimmed description, or NoReason when the id is null, absent from the lookup or
    /// its description is blank.
    /// </summary>
    private static string ReasonName(Dictionary<int, string> reasons, int? reasonId)
        => reasonId is { } id && reasons.TryGetValue(id, out var name) && !string.IsNullOrWhiteSpace(name)
            ? name.Trim()
            : NoReason;

    private static DateOnly ReferenceDate(DashboardFilter filter, DateOnly today)
        => filter.PeriodEnd < today ? filter.PeriodEnd : today;

    /// <summary>
    /// The day is ignored; only year and month must match.
    /// </summary>
    private static bool SameMonth(DateOnly date, DateOnly month)
        => date.Year == month.Year && date.Month == month.Month;

    /// <summary>Full years elapsed between two dates.</summary>
    private static int FullYears(DateOnly from, DateOnly to)
    {
        // Subtracts calendar years, then takes one off when the anniversary in the target year has
        // not arrived: from day 10 of a month to day 9 of the same month 30 years later gives 30,
        // then 29.
        int years = to.Year - from.Year;
        // AddYears moves a 29 February start to 28 February in non-leap years, so that day counts
        // as the anniversary.
        return from.AddYears(years) > to ? years - 1 : years;
    }
}
