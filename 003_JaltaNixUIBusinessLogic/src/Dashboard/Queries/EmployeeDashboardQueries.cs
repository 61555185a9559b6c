/*
 * Computes the figures behind an employee dashboard: headcount and salary KPIs with six-point
 * monthly trends, breakdowns by gender, education level, job title, department and liquidation
 * reason, lists of birthdays, work anniversaries and new hires, and DataTable reports for
 * drill-downs. Every public method opens its own JaltanixContext and starts from the shared
 * Employees, ActiveEmployees or Liquidations queries, so company, department and cost-center scope
 * is applied the same way everywhere. Most category results pass through TopWithOthers to cap the
 * number of buckets, and reports turn codes into names through the dictionary loaders and
 * NameOrCode.
 */
using System.Data;
using System.Linq.Expressions;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>
/// Dashboard metrics for the employee module (headcount, salary, liquidations).
/// </summary>
public static class EmployeeDashboardQueries
{
    /// <summary>
    /// Value of EmpAct that marks an employee as active; ActiveEmployees and the in-memory
    /// headcount and salary checks compare against it.
    /// </summary>
    private const char Activo = 'A';
    /// <summary>
    /// Bucket limit for TopWithOthers, counting the Otros remainder as one of the buckets.
    /// </summary>
    private const int MaxCategories = 10;
    /// <summary>
    /// Number of month ends sampled for KPI trends; the trend selectors count back from a
    /// hard-coded 5 to 0, so that 5 has to stay one less than this value.
    /// </summary>
    private const int TrendPoints = 6;

    /// <summary>Count of active employees in scope.</summary>
    public static async Task<int> CountActiveEmployeesAsync(DashboardFilter filter, CancellationToken ct)
    {
        // Each call owns a short-lived context that await using disposes after the query
        // completes, so no tracked state carries over between dashboard calls.
        await using var db = new JaltanixContext();
        // Counting runs in the database and only the integer comes back.
        return await ActiveEmployees(db, filter).CountAsync(ct);
    }

    /// <summary>
    /// Headcount KPI: employees counted at the period end, at the end of the previous
    /// period, and at the trailing six month ends (for the sparkline).
    /// </summary>
    public static async Task<HeadcountKpi> GetHeadcountKpiAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Pulls only dates and the active flag for every employee in scope, active or not, so all
        // eight headcount figures are counted in memory from one query. CountAt treats an employee
        // as present on a date when hired on or before it and either still flagged active or with
        // a leave date (EmpFechas, else the liquidation's FecLiq) later than it; an inactive
        // employee with neither date is never counted.
        var rows = await Employees(db, filter)
            .Select(e => new { e.EmpFechai, e.EmpAct, e.EmpFechas, e.NomLiquidacion!.FecLiq })
            .ToListAsync(ct);

        // Employees hired by the date and still active or terminated after it.
        int CountAt(DateOnly date) => rows.Count(e => e.EmpFechai <= date
            && (e.EmpAct == Activo || ((e.EmpFechas ?? e.FecLiq) is { } left && left > date)));

        // First day of the period-end month, the anchor for finding earlier month ends.
        var monthStart = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);
        // back runs 5, 4, 3, 2, 1, 0. For back = 0 the period end itself is used; otherwise
        // monthStart.AddMonths(1 - back).AddDays(-1) is the last day of the month back months
        // earlier, so back = 1 gives the day before monthStart and back = 5 gives the last day of
        // the month five months before.
        var trend = Enumerable.Range(0, TrendPoints)
            .Select(i => 5 - i)                                    // oldest month first
            .Select(back => back == 0 ? filter.PeriodEnd : monthStart.AddMonths(1 - back).AddDays(-1))
            .Select(CountAt)
            .ToList();

        // Previous uses the period end of the filter returned by GetPrevious, whatever length that
        // period has.
        return new HeadcountKpi(
            Current: CountAt(filter.PeriodEnd),
            Previous: CountAt(filter.GetPrevious().PeriodEnd),
            Trend: trend);
    }

    /// <summary>
    /// Salary KPI: average salary at the period end and at the end of the previous period,
    /// plus the highest and lowest salary at the period end.
    /// </summary>
    public static async Task<SalaryKpi?> GetSalaryKpiAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // EmpSue is the fallback salary when no change history applies; the same date and flag
        // fields as the headcount KPI decide who is counted.
        var employees = await Employees(db, filter)
            .Select(e => new { e.EmpCod, e.EmpFechai, e.EmpAct, e.EmpFechas, e.NomLiquidacion!.FecLiq, e.EmpSue })
            .ToListAsync(ct);

        // Loads the company's salary-change rows once and groups them by trimmed employee code,
        // matching the trimmed code used at lookup; a null code becomes the empty-string key. Each
        // group is sorted by EmpsFecha ascending, which SalaryAt relies on to find the earliest
        // change after a date.
        var changes = (await db.NomEmpsueldos
                .AsNoTracking()
                .Where(s => s.CiaCodigo == filter.CiaCodigo)
                .Select(s => new { EmpCod = s.EmpCod, s.EmpsFecha, EmpsActual = s.EmpsActual })
                .ToListAsync(ct))
            .GroupBy(s => s.EmpCod?.Trim())
            .ToDictionary(g => g.Key ?? string.Empty, g => g.OrderBy(s => s.EmpsFecha).ToList());

        // Salary an employee had as of a given date.
        decimal SalaryAt(string empCod, decimal defaultSalary, DateOnly date) =>
            changes.TryGetValue(empCod, out var empChanges)
                ? empChanges.FirstOrDefault(s => s.EmpsFecha > date)?.EmpsActual ?? defaultSalary
                : defaultSalary;

        // Employees counted in the period with their salary as of that period end.
        var salaries = new Func<DateOnly, List<decimal>>(date => employees
            .Where(e => e.EmpFechai <= date
                && (e.EmpAct == Activo || ((e.EmpFechas ?? e.FecLiq) is { } left && left > date)))
            .Select(e => SalaryAt(e.EmpCod?.Trim() ?? string.Empty, e.EmpSue, date))
            .Where(s => s > 0)
            .ToList());

        // salaries(date) keeps employees present on that date by the headcount rule and, through
        // SalaryAt, takes the EmpsActual of the earliest change dated after the date, or EmpSue
        // when there is none or no history; zero and negative salaries are dropped, so they affect
        // neither average nor min and max.
        var current = salaries(filter.PeriodEnd);
        // With nobody present and paid at the period end there is nothing to average, so the
        // caller gets null instead of a KPI.
        if (current.Count == 0)
            return null;

        // An empty previous sample does not stop the KPI; it becomes a null Previous below.
        var previous = salaries(filter.GetPrevious().PeriodEnd);
        var monthStart = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);
        // Same month-end sequence as the headcount trend; a month with no paid employees plots as
        // 0 rather than being skipped, so the trend keeps TrendPoints values.
        var trend = Enumerable.Range(0, TrendPoints)
            .Select(i => 5 - i)                                    // oldest month first
            .Select(back => back == 0 ? filter.PeriodEnd : monthStart.AddMonths(1 - back).AddDays(-1))
            .Select(date =>
            {
                var sample = salaries(date);
                return sample.Count > 0 ? sample.Average() : 0m;
            })
            .ToList();

        // Average, Max and Min throw on an empty list; the early return above guarantees current
        // holds at least one salary.
        return new SalaryKpi(
            Average: current.Average(),
            Previous: previous.Count > 0 ? previous.Average() : null,
            Max: current.Max(),
            Min: current.Min(),
            Employees: current.Count,
            Trend: trend);
    }

    /// <summary>Active employees by gender, ordered by gender name.</summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetEmployeesByGenderAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Grouping by EmpSex runs in the database, giving one count per distinct code.
        var groups = await ActiveEmployees(db, filter)
            .GroupBy(e => e.EmpSex)
            .Select(g => new { Sex = g.Key, Count = g.Count() })
            .ToListAsync(ct);

        // Codes that are not letters, such as a blank, are left out; GenderName turns M and F into
        // Masculino and Femenino and shows any other letter as itself, and sorting is by that
        // display name.
        return groups
            .Where(r => char.IsLetter(r.Sex))
            .Select(r => new CategoryCount(GenderName(r.Sex), r.Count))
            .OrderBy(r => r.Category)
            .ToList();
    }

    /// <summary>Active employees by education level (by level id, descending).</summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetEmployeesBySchoolLevelAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Employees without a level are excluded before grouping, so they appear in no bucket.
        var groups = await ActiveEmployees(db, filter)
            .Where(e => e.NivelId != null)
            .GroupBy(e => e.NivelId!.Value)
            .Select(g => new { NivelId = g.Key, Count = g.Count() })
            .ToListAsync(ct);

        // Level names are loaded for all levels, with no company filter, keyed by NivelId.
        var names = await db.NomNivelesAcademicos
            .AsNoTracking()
            .ToDictionaryAsync(n => n.NivelId, n => n.NivelNombre, ct);

        // A level id of 0 or less shows as N/A only if that id exists in the level table. Buckets
        // are ordered by id, highest first, not by count, and are not capped by TopWithOthers.
        return groups
            .Where(c => names.ContainsKey(c.NivelId))     // stale ids (level deleted) drop out
            .OrderByDescending(c => c.NivelId)
            .Select(c => new CategoryCount(
                c.NivelId > 0 ? names[c.NivelId]?.Trim() : "N/A",
                c.Count))
            .ToList();
    }

    /// <summary>Active employees by job title.</summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetEmployeesByChargeAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Counts per job-title id come from the database; titles are matched in memory below.
        var groups = await ActiveEmployees(db, filter)
            .Where(e => e.CargoId != null)
            .GroupBy(e => e.CargoId!.Value)
            .Select(g => new { CargoId = g.Key, Count = g.Count() })
            .ToListAsync(ct);

        // GroupBy already made the ids unique, so ToDictionary cannot meet a duplicate key.
        var counts = groups.ToDictionary(g => g.CargoId, g => g.Count);

        // The title list drives the result: a title with no active employees gets count 0 and is
        // then dropped by TopWithOthers, and employees whose CargoId is not among this company's
        // titles are not shown.
        var charges = await db.NomCargos
            .AsNoTracking()
            .Where(c => c.CiaCodigo == filter.CiaCodigo)
            .Select(c => new { c.CargoId, c.CargoNombre })
            .ToListAsync(ct);

        return TopWithOthers(charges.Select(c => new CategoryCount(
            c.CargoNombre?.Trim(),
            counts.GetValueOrDefault(c.CargoId))));
    }

    /// <summary>Active employees by department.</summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetEmployeesByDepartmentAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Department codes are trimmed before grouping so they match the trimmed codes loaded
        // below.
        var groups = await ActiveEmployees(db, filter)
            .GroupBy(e => e.DepCodigo.Trim())
            .Select(g => new { Code = g.Key, Count = g.Count() })
            .ToListAsync(ct);

        var counts = groups.ToDictionary(g => g.Code, g => g.Count);

        // Departments with a blank code are excluded; as with job titles, this list drives the
        // result and zero counts are dropped by TopWithOthers.
        var departments = await db.NomDepartamentos
            .AsNoTracking()
            .Where(d => d.CiaCodigo == filter.CiaCodigo && d.DepCodigo.Trim() != "")
            .Select(d => new { Code = d.DepCodigo.Trim(), d.DepNombre })
            .ToListAsync(ct);

        return TopWithOthers(departments.Select(d => new CategoryCount(
            d.DepNombre?.Trim(),
            counts.GetValueOrDefault(d.Code))));
    }

    /// <summary>Liquidations by reason.</summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetLiquidationsByReasonAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        var groups = await Liquidations(db, filter)
            .GroupBy(l => l.IdRazon)
            .Select(g => new { IdRazon = g.Key, Count = g.Count() })
            .ToListAsync(ct);

        var reasons = await db.RazonLiquidacions
            .AsNoTracking()
            .ToDictionaryAsync(r => r.Id, r => r.Descripcion, ct);

        // Reason ids of 0 or less, or with no row in the reasons table, are labelled N/A.
        return TopWithOthers(groups.Select(c => new CategoryCount(
            c.IdRazon > 0 && reasons.TryGetValue(c.IdRazon, out var name) ? name?.Trim() : "N/A",
            c.Count)));
    }

    /// <summary>Active employees whose birthday falls in the period's month.</summary>
    public static async Task<IReadOnlyList<BirthdayEmployeeInfo>> GetBirthdaysAsync(DashboardFilter filter, DateOnly today, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Only the month of PeriodStart is used, so a period spanning several months lists
        // birthdays of its first month alone.
        var month = filter.PeriodStart.Month;
        var rows = await ActiveEmployees(db, filter)
            .Where(e => e.EmpFechan != null && e.EmpFechan.Value.Month == month)
            .OrderBy(e => e.EmpFechan!.Value.Day)
            .Select(e => new { e.EmpCod, e.EmpNom, e.EmpCargo, Birth = e.EmpFechan!.Value })
            .ToListAsync(ct);

        // IsToday compares day numbers only when the period month is today's month; years are
        // never compared. DaysUntil is a plain day-of-month difference, so a birthday on the 3rd
        // seen on the 10th gives -7.
        var isCurrentMonth = month == today.Month;

        return rows.Select(e => new BirthdayEmployeeInfo
        {
            EmpCod = e.EmpCod?.Trim(),
            EmpNom = e.EmpNom?.Trim(),
            EmpCargo = e.EmpCargo?.Trim(),
            BirthdayDisplay = e.Birth.ToString("dd MMM"),
            DaysUntil = e.Birth.Day - today.Day,
            IsToday = isCurrentMonth && e.Birth.Day == today.Day,
        }).ToList();
    }

    /// <summary>Employees with a work anniversary in the period's month, by most years completed.</summary>
    public static async Task<IReadOnlyList<WorkAnniversaryInfo>> GetWorkAnniversariesAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        var month = filter.PeriodStart.Month;
        // Year < year leaves out hires from the period's own year, so YearsCompleted is at least
        // 1; someone hired in that month six years before the period year gets 6.
        var year = filter.PeriodStart.Year;
        var rows = await ActiveEmployees(db, filter)
            .Where(e => e.EmpFechai.Month == month && e.EmpFechai.Year < year)
            .Select(e => new { e.EmpCod, e.EmpNom, e.EmpCargo, e.EmpFechai })
            .ToListAsync(ct);

        return rows.Select(e => new WorkAnniversaryInfo
        {
            EmpCod = e.EmpCod?.Trim(),
            EmpNom = e.EmpNom?.Trim(),
            EmpCargo = e.EmpCargo?.Trim(),
            YearsCompleted = year - e.EmpFechai.Year,
            HireDateDisplay = e.EmpFechai.ToString("dd MMM yyyy"),
        }).OrderByDescending(e => e.YearsCompleted).ToList();
    }

    /// <summary>Active employees hired within the period, earliest first.</summary>
    public static async Task<IReadOnlyList<NewHireInfo>> GetNewHiresAsync(DashboardFilter filter, DateOnly today, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // HiredInPeriod narrows the active set to hire dates between PeriodStart and PeriodEnd.
        var rows = await HiredInPeriod(ActiveEmployees(db, filter), filter)
            .OrderBy(e => e.EmpFechai)
            .Select(e => new { e.EmpCod, e.EmpNom, e.EmpCargo, e.EmpFechai })
            .ToListAsync(ct);

        // DaysSinceHire comes from DayNumber, so it counts whole days across month and year
        // boundaries; a hire dated after today gives a negative value.
        return rows.Select(e => new NewHireInfo
        {
            EmpCod = e.EmpCod?.Trim(),
            EmpNom = e.EmpNom?.Trim(),
            EmpCargo = e.EmpCargo?.Trim(),
            HireDateDisplay = e.EmpFechai.ToString("dd MMM"),
            DaysSinceHire = today.DayNumber - e.EmpFechai.DayNumber,
        }).ToList();
    }

    /// <summary>
    /// Report table for an employee drill-down, with the human-readable names
    /// (department, cost center, gender) resolved.
    /// </summary>
    public static async Task<DataTable> GetEmployeeDetailAsync(DashboardFilter filter, bool hiredInPeriod, bool includeSalary, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // The query is composed before it runs, so the optional hire-date filter becomes part of
        // the same SQL.
        var employees = ActiveEmployees(db, filter);
        if (hiredInPeriod)
            employees = HiredInPeriod(employees, filter);

        var rows = await employees.OrderBy(e => e.EmpNom)
            .Select(e => new { e.EmpCod, e.EmpNom, e.EmpCargo, e.DepCodigo, e.Numcen, e.EmpSex, e.EmpFechai, e.EmpSue })
            .ToListAsync(ct);

        // The lookups run one after another on the same context, since a DbContext does not
        // support concurrent operations.
        var departments = await GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);
        var costCenters = await GetCostCenterNamesAsync(db, filter.CiaCodigo, ct);

        // Column order here fixes the indices used when filling rows below.
        var report = new DataTable("Empleados");
        report.Columns.Add("Código", typeof(string));
        report.Columns.Add("Nombre", typeof(string));
        report.Columns.Add("Cargo", typeof(string));
        report.Columns.Add("Departamento", typeof(string));
        report.Columns.Add("Centro de costo", typeof(string));
        report.Columns.Add("Género", typeof(string));
        report.Columns.Add("Fecha de ingreso", typeof(DateTime));
        // The salary column exists only when requested, at index 7; the write to row[7] must stay
        // under the same flag or it would fail on a table without that column.
        if (includeSalary) report.Columns.Add("Sueldo", typeof(decimal));

        foreach (var r in rows)
        {
            var row = report.NewRow();
            row[0] = r.EmpCod?.Trim();
            row[1] = r.EmpNom?.Trim();
            row[2] = r.EmpCargo?.Trim();
            row[3] = NameOrCode(departments, r.DepCodigo);
            row[4] = NameOrCode(costCenters, r.Numcen);
            // Non-letter gender codes become an empty cell, matching the gender chart that leaves
            // them out.
            row[5] = char.IsLetter(r.EmpSex) ? GenderName(r.EmpSex) : string.Empty;
            // DateOnly is converted to a DateTime at midnight because the column is typed
            // DateTime.
            row[6] = r.EmpFechai.ToDateTime(TimeOnly.MinValue);
            if (includeSalary) row[7] = r.EmpSue;
            report.Rows.Add(row);
        }

        return report;
    }

    /// <summary>Report table for a liquidation-reason drill-down.</summary>
    public static async Task<DataTable> GetLiquidationDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        // Name and department come through the liquidation's NomEmpleado navigation; rows are
        // newest liquidation first.
        var rows = await Liquidations(db, filter)
            .OrderByDescending(l => l.FecLiq)
            .Select(l => new { l.EmpCod, l.NomEmpleado!.EmpNom, l.NomEmpleado.DepCodigo, l.FecLiq, l.IdRazon })
            .ToListAsync(ct);

        var reasons = await db.RazonLiquidacions
            .AsNoTracking()
            .ToDictionaryAsync(r => r.Id, r => r.Descripcion, ct);

        var departments = await GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

        var report = new DataTable("Liquidaciones");
        report.Columns.Add("Código", typeof(string));
        report.Columns.Add("Nombre", typeof(string));
        report.Columns.Add("Departamento", typeof(string));
        report.Columns.Add("Fecha de liquidación", typeof(DateTime));
        report.Columns.Add("Razón", typeof(string));

        foreach (var r in rows)
        {
            // Values are passed positionally in column order. A missing FecLiq is stored as
            // DBNull.Value, the DataTable form of an empty cell; the object cast lets both sides
            // of ?? share a type.
            report.Rows.Add(
                r.EmpCod?.Trim(),
                r.EmpNom?.Trim(),
                NameOrCode(departments, r.DepCodigo),
                (object?)r.FecLiq?.ToDateTime(TimeOnly.MinValue) ?? DBNull.Value,
                r.IdRazon > 0 && reasons.TryGetValue(r.IdRazon, out var reason) ? reason?.Trim() : "N/A");
        }

        return report;
    }

    /// <summary>Report table for the aniversarios drill-down (month-and-year).</summary>
    public static async Task<DataTable> GetWorkAnniversaryDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        var month = filter.PeriodStart.Month;
        var year = filter.PeriodStart.Year;
        // Same selection rule as GetWorkAnniversariesAsync, but ordered by hire date, oldest
        // first.
        var rows = await ActiveEmployees(db, filter)
            .Where(e => e.EmpFechai.Month == month && e.EmpFechai.Year < year)
            .OrderBy(e => e.EmpFechai)
            .Select(e => new { e.EmpCod, e.EmpNom, e.EmpCargo, e.DepCodigo, e.EmpFechai })
            .ToListAsync(ct);

        var departments = await GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

        var report = new DataTable("Aniversarios");
        report.Columns.Add("Código", typeof(string));
        report.Columns.Add("Nombre", typeof(string));
        report.Columns.Add("Cargo", typeof(string));
        report.Columns.Add("Departamento", typeof(string));
        report.Columns.Add("Fecha de ingreso", typeof(DateTime));
        report.Columns.Add("Años que cumple", typeof(int));

        foreach (var r in rows)
        {
            report.Rows.Add(
                r.EmpCod?.Trim(),
                r.EmpNom?.Trim(),
                r.EmpCargo?.Trim(),
                NameOrCode(departments, r.DepCodigo),
                r.EmpFechai.ToDateTime(TimeOnly.MinValue),
                year - r.EmpFechai.Year);
        }

        return report;
    }

    /// <summary>Report table for the cumpleanos drill-down (month only).</summary>
    public static async Task<DataTable> GetBirthdayDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        await using var db = new JaltanixContext();

        var month = filter.PeriodStart.Month;
        // Selection and order match GetBirthdaysAsync.
        var rows = await ActiveEmployees(db, filter)
            .Where(e => e.EmpFechan != null && e.EmpFechan.Value.Month == month)
            .OrderBy(e => e.EmpFechan!.Value.Day)
            .Select(e => new { e.EmpCod, e.EmpNom, e.EmpCargo, e.DepCodigo, Birth = e.EmpFechan!.Value })
            .ToListAsync(ct);

        var departments = await GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

        var report = new DataTable("Cumpleaños");
        report.Columns.Add("Código", typeof(string));
        report.Columns.Add("Nombre", typeof(string));
        report.Columns.Add("Cargo", typeof(string));
        report.Columns.Add("Departamento", typeof(string));
        report.Columns.Add("Fecha de nacimiento", typeof(DateTime));
        report.Columns.Add("Años que cumple", typeof(int));

        foreach (var r in rows)
        {
            // Age reached is the period's year minus the birth year, whether or not the birthday
            // has already passed.
            report.Rows.Add(
                r.EmpCod?.Trim(),
                r.EmpNom?.Trim(),
                r.EmpCargo?.Trim(),
                NameOrCode(departments, r.DepCodigo),
                r.Birth.ToDateTime(TimeOnly.MinValue),
                filter.PeriodStart.Year - r.Birth.Year);
        }

        return report;
    }

    // ------------------------------------------------------------------ names

    /// <summary>Department name per code, for displaying grouped data.</summary>
    internal static async Task<Dictionary<string, string>> GetDepartmentNamesAsync(
        JaltanixContext db, string? ciaCodigo, CancellationToken ct)
    {
        var rows = await db.NomDepartamentos
            .AsNoTracking()
            .Where(d => d.CiaCodigo == ciaCodigo)
            .Select(d => new { Code = d.DepCodigo.Trim(), d.DepNombre })
            .ToListAsync(ct);

        // DistinctBy keeps the first row per trimmed code, so ToDictionary cannot throw on
        // duplicate codes; names are trimmed and may be null.
        return rows.DistinctBy(d => d.Code).ToDictionary(d => d.Code, d => d.DepNombre?.Trim());
    }

    /// <summary>Cost center name per code, for displaying grouped data.</summary>
    internal static async Task<Dictionary<string, string>> GetCostCenterNamesAsync(
        JaltanixContext db, string? ciaCodigo, CancellationToken ct)
    {
        var rows = await db.Cntrecens
            .AsNoTracking()
            .Where(c => c.CiaCodigo == ciaCodigo)
            .Select(c => new { Code = c.Numecen.Trim(), c.Desccen })
            .ToListAsync(ct);

        // Same duplicate handling as the department lookup, keyed by the trimmed cost-center
        // number.
        return rows.DistinctBy(c => c.Code).ToDictionary(c => c.Code, c => c.Desccen?.Trim());
    }

    /// <summary>Code-to-name lookup that falls back to the trimmed code.</summary>
    internal static string NameOrCode(Dictionary<string, string> names, string? code)
    {
        // Both the lookup key and the fallback are trimmed and a null code yields an empty string;
        // a code of " 07 " with no entry, or with an empty name, returns "07".
        code = code?.Trim() ?? string.Empty;
        return names.TryGetValue(code, out var name) && !string.IsNullOrEmpty(name) ? name : code;
    }

    // ---------------------------------------------------------- filtered sets

    /// <summary>Base query: employees of the company, narrowed by department/cost center.</summary>
    internal static IQueryable<NomEmpleado> Employees(JaltanixContext db, DashboardFilter filter)
    {
        // Company scope always applies and compares CiaCodigo exactly, while the optional filters
        // below compare trimmed values on both sides.
        var query = db.NomEmpleados.AsNoTracking()
            .Where(e => e.CiaCodigo == filter.CiaCodigo);

        // A null, empty or whitespace department filter means all departments.
        if (!string.IsNullOrWhiteSpace(filter.DepCodigo))
        {
            // Trimmed once into a local so the query captures a plain value.
            var dep = filter.DepCodigo.Trim();
            query = query.Where(e => e.DepCodigo.Trim() == dep);
        }

        if (!string.IsNullOrWhiteSpace(filter.Numcen))
        {
            var cen = filter.Numcen.Trim();
            query = query.Where(e => e.Numcen.Trim() == cen);
        }

        return query;
    }

    /// <summary>Employees in scope that are flagged as active.</summary>
    internal static IQueryable<NomEmpleado> ActiveEmployees(JaltanixContext db, DashboardFilter filter)
        => Employees(db, filter)
            .Where(e => e.EmpAct == Activo);

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    private static IQueryable<NomEmpleado> HiredInPeriod(IQueryable<NomEmpleado> employees, DashboardFilter filter)
        => employees.Where(e => e.EmpFechai >= filter.PeriodStart && e.EmpFechai <= filter.PeriodEnd);

    /// <summary>Liquidations of the company, narrowed the same way as <see cref="Employees"/>.</summary>
    private static IQueryable<NomLiquidacion> Liquidations(JaltanixContext db, DashboardFilter filter)
    {
        // Department and cost-center scope come from the linked employee record through the
        // NomEmpleado navigation, not from the liquidation row.
        var query = db.NomLiquidacions.AsNoTracking()
            .Where(l => l.CiaCodigo == filter.CiaCodigo);

        if (!string.IsNullOrWhiteSpace(filter.DepCodigo))
        {
            var dep = filter.DepCodigo.Trim();
            query = query.Where(l => l.NomEmpleado!.DepCodigo.Trim() == dep);
        }

        if (!string.IsNullOrWhiteSpace(filter.Numcen))
        {
            var cen = filter.Numcen.Trim();
            query = query.Where(l => l.NomEmpleado!.Numcen.Trim() == cen);
        }

        return query;
    }

    // ------------------------------------------------------------ shaping

    internal static string GenderName(char sex) => sex switch
    {
        'M' => "Masculino",
        'F' => "Femenino",
        _ => sex.ToString(),
    };

    /// <summary>Drops empty buckets, keeps the largest ones and caps at <see cref="MaxCategories"/> with an "Otros" remainder.</summary>
    private static IReadOnlyList<CategoryCount> TopWithOthers(IEnumerable<CategoryCount> source)
    {
        // Empty buckets are removed first and the rest ranked by count, so Take below picks the
        // largest.
        var all = source.Where(c => c.Count > 0).OrderByDescending(c => c.Count).ToList();

        // Up to MaxCategories buckets are returned whole, sorted by name.
        if (all.Count <= MaxCategories)
            return all.OrderBy(c => c.Category).ToList();

        // Otherwise the nine largest, sorted by name, are kept and the rest is summed into Otros,
        // which stays last; 14 buckets give 9 named ones plus Otros holding the other 5 counts, 10
        // entries in all.
        var top = all.Take(MaxCategories - 1).OrderBy(c => c.Category).ToList();
        top.Add(new CategoryCount("Otros", all.Skip(MaxCategories - 1).Sum(c => c.Count)));
        return top;
    }
}
