/*
 * Builds the figures and export tables of a payroll dashboard from payroll detail lines, issue
 * headers, loans and year-end payments in the database. Most methods start from LoadLinesAsync,
 * which reads the detail lines of a filter's period, applies the department and cost-center
 * filters in memory and spreads each issue header's employer contributions over its lines. The
 * callers then total, group by month or dimension, or compare those lines with the lines of
 * filter.GetPrevious(), matching employees by code. Each database read opens a new JaltanixContext
 * that is disposed when the method ends, so the methods share no state beyond the constants. The
 * detail methods return DataTables with Spanish column headers for display or export.
 */
using System.Data;
using System.Globalization;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

public static class PayrollDashboardQueries
{
    /// <summary>
    /// Header TipoEstado value treated as open: GetOpenPayrollsAsync lists only headers in this
    /// state, and LoadLinesAsync sets each line's open flag by comparing with it.
    /// </summary>
    private const char NominaAbierta = 'A';
    /// <summary>
    /// Length of the KPI trend in months, ending with the month that contains the filter's
    /// PeriodEnd.
    /// </summary>
    private const int KpiTrendMonths = 6;
    /// <summary>
    /// Culture used only to format the trend's month labels with the "MMM yy" pattern.
    /// </summary>
    private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

    /// <summary>
    /// KPI card data: the cost of every payroll line in the period, the same result in the
    /// comparison period and the cost of every month of the trend. The trend runs over the
    /// six most recent months of the filter, so it always reaches the latest data.
    /// </summary>
    public static async Task<PayrollCostKpi> GetCostKpiAsync(DashboardFilter filter, CancellationToken ct)
    {
        // The current and comparison periods are loaded one after the other, each through its own
        // context.
        var current = PayrollTotals.From(await LoadLinesAsync(filter, ct));
        var previous = PayrollTotals.From(await LoadLinesAsync(filter.GetPrevious(), ct));
        var trend = await GetMonthlyTrendAsync(filter, KpiTrendMonths, ct);

        // The comparison is passed as null when its Payrolls count is zero, so the card gets no
        // comparison instead of all-zero totals; each trend value is the month's income plus its
        // employer share.
        return new PayrollCostKpi(
            current,
            previous.Payrolls > 0 ? previous : null,
            trend.Select(m => m.Income + m.Employer).ToList());
    }

    /// <summary>
    /// Totals of the payroll lines of the final filter.
    /// </summary>
    public static async Task<PayrollTotals> GetTotalsAsync(
        DashboardFilter filter, CancellationToken ct)
    {
        // Gives the same totals as the current side of GetCostKpiAsync, without the comparison
        // period or the trend.
        return PayrollTotals.From(await LoadLinesAsync(filter, ct));
    }

    /// <summary>
    /// Cost per month of the last months of the filter.
    /// </summary>
    public static async Task<IReadOnlyList<PayrollMonth>> GetMonthlyTrendAsync(
        DashboardFilter filter, int months, CancellationToken ct)
    {
        // Example: a PeriodEnd in March with months = 6 gives lastMonth as the first of March and
        // firstMonth as the first of October of the year before.
        var lastMonth = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);
        var firstMonth = lastMonth.AddMonths(1 - months);
        // The range keeps what ForMonthOf gives for the first month and replaces PeriodEnd with
        // the last day of lastMonth, so a single load covers every month of the trend.
        var range = filter.ForMonthOf(firstMonth) with {PeriodEnd = lastMonth.AddMonths(1).AddDays(-1)};

        var lines = await LoadLinesAsync(range, ct);

        // Every month of the range gets an entry, with zero sums when it has no lines, so the list
        // has exactly months entries; a negative months makes Enumerable.Range throw.
        return Enumerable.Range(0, months)
            .Select(i => firstMonth.AddMonths(i))
            .Select(month =>
            {
                // A line belongs to the month of its period end, the same date LoadLinesAsync
                // filters on.
                var monthLines = lines.Where(l => l.End.Year == month.Year && l.End.Month == month.Month).ToList();
                return new PayrollMonth(
                    month,
                    month.ToString("MMM yy", Spanish),
                    monthLines.Sum(l => l.Income),
                    monthLines.Sum(l => l.Employer));
            })
            .ToList();
    }

    /// <summary>
    /// Sums the cost of the filter's lines per department code and resolves each code through
    /// NameOrCode with the company's department names; result order and the zero-cost cut come from
    /// GroupCost.
    /// </summary>
    public static async Task<IReadOnlyList<CategoryAmount>> GetCostByDepartmentAsync(
        DashboardFilter filter, CancellationToken ct)
    {
        var lines = await LoadLinesAsync(filter, ct);

        // The lines were loaded on their own context; this one serves only the name lookup.
        using var db = new JaltanixContext();
        var names = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

        return GroupCost(lines, l => l.DepCodigo, names);
    }

    /// <summary>
    /// Same grouping as by department, keyed on the Numcen code of each line with the company's
    /// cost-center names.
    /// </summary>
    public static async Task<IReadOnlyList<CategoryAmount>> GetCostByCostCenterAsync(
        DashboardFilter filter, CancellationToken ct)
    {
        var lines = await LoadLinesAsync(filter, ct);

        using var db = new JaltanixContext();
        var names = await EmployeeDashboardQueries.GetCostCenterNamesAsync(db, filter.CiaCodigo, ct);

        return GroupCost(lines, l => l.Numcen, names);
    }

    /// <summary>
    /// Open headers of the filter's company, limited to one header Id when PayrollTypeId is set,
    /// ordered by pay date; the filter's period is not applied, so open headers of any date are
    /// listed.
    /// </summary>
    public static async Task<IReadOnlyList<OpenPayrollInfo>> GetOpenPayrollsAsync(
        DashboardFilter filter, DateOnly today, CancellationToken ct)
    {
        using var db = new JaltanixContext();

        // Employees is a count of the header's detail rows, computed inside the database query.
        var rows = await db.Encabezados.AsNoTracking()
            .Where(h => h.CiaCodigo == filter.CiaCodigo
                        && h.TipoEstado == NominaAbierta
                        && (filter.PayrollTypeId == null || h.Id == filter.PayrollTypeId))
            .OrderBy(h => h.FechaPago)
            .Select(h => new
            {
                h.IdNavigation.TipoDescripcion,
                h.FechaInicio,
                h.FechaFinal,
                h.FechaPago,
                Employees = h.Detalles.Count()
            })
            .ToListAsync(ct);

        // DaysToPay is the pay date minus today in days: a pay date three days ahead gives 3, a
        // passed one gives a negative number.
        return rows.Select(h => new OpenPayrollInfo(
            h.TipoDescripcion?.Trim(), h.FechaInicio, h.FechaFinal, h.FechaPago, h.Employees,
            h.FechaPago.DayNumber - today.DayNumber)).ToList();
    }

    /// <summary>
    /// Loans with a positive balance held by the employees that EmployeeDashboardQueries.Employees
    /// selects for the filter, largest balance first.
    /// </summary>
    public static async Task<IReadOnlyList<LoanInfo>> GetLoansAsync(
        DashboardFilter filter, CancellationToken ct)
    {
        using var db = new JaltanixContext();

        // The join matches on the company and employee code pair, so an employee with several open
        // loans yields one row per loan.
        var rows = await db.NomPrestamos.AsNoTracking()
            .Join(EmployeeDashboardQueries.Employees(db, filter), p => new {p.CiaCodigo, p.EmpCod},
                e => new {e.CiaCodigo, e.EmpCod}, (p, e) => new {p, e})
            .Where(x => x.p.PreBalance > 0)
            .OrderByDescending(x => x.p.PreBalance)
            .Select(x => new
            {
                x.e.EmpCod,
                x.e.EmpNom,
                x.e.EmpAct,
                TipoPrestamoNombre = x.p.TipoPrestamo == null ? null : x.p.TipoPrestamo.TipoPrestamoNombre,
                x.p.PreFecha,
                x.p.PreMonto,
                x.p.PreBalance
            })
            .ToListAsync(ct);

        // Codes, names and loan type names are trimmed; the employee counts as active only when
        // EmpAct is 'A'.
        return rows.Select(p => new LoanInfo(
            p.EmpCod?.Trim(), p.EmpNom?.Trim(), p.TipoPrestamoNombre?.Trim(),
            p.PreFecha, p.PreMonto, p.PreBalance, p.EmpAct == 'A')).ToList();
    }

    /// <summary>
    /// Counts the salaries (EmpSue) of the filter's active employees into fixed salary bands.
    /// </summary>
    public static async Task<IReadOnlyList<CategoryCount>> GetSalaryDistributionAsync(
        DashboardFilter filter, CancellationToken ct)
    {
        using var db = new JaltanixContext();

        var salaries = await EmployeeDashboardQueries.ActiveEmployees(db, filter)
            .Select(e => e.EmpSue)
            .ToListAsync(ct);

        // Bands are half-open, From included and To excluded: a salary of exactly 20,000 counts in
        // "20–40 K", not "< 20 K"; a negative salary falls in no band.
        var bands = new (string Label, decimal From, decimal To)[]
        {
            ("< 20 K", 0m, 20_000m),
            ("20–40 K", 20_000m, 40_000m),
            ("40–60 K", 40_000m, 60_000m),
            ("60–100 K", 60_000m, 100_000m),
            ("> 100 K", 100_000m, decimal.MaxValue)
        };

        // Each band scans the whole salary list, and every band is returned even when its count is
        // zero, so the chart always has five categories.
        return bands
            .Select(b => new CategoryCount(b.Label, salaries.Count(s => s >= b.From && s < b.To)))
            .ToList();
    }

    /// <summary>
    /// Returns up to two entries, the latest regalía year and the latest bonificación year for the
    /// filter's employees; a kind with no rows is left out.
    /// </summary>
    public static async Task<IReadOnlyList<YearEndPayment>> GetYearEndPaymentsAsync(
        DashboardFilter filter, CancellationToken ct)
    {
        using var db = new JaltanixContext();
        var result = new List<YearEndPayment>();

        // Grouping by Ano and ordering descending keeps only the highest year; Employees counts
        // joined rows, so an employee with two rows in that year counts twice.
        var regaliaYears = await db.NomRegalia.AsNoTracking()
            .Join(EmployeeDashboardQueries.Employees(db, filter), r => new {r.CiaCodigo, r.EmpCod},
                e => new {e.CiaCodigo, e.EmpCod}, (r, e) => new {r, e})
            .GroupBy(x => x.r.Ano)
            .OrderByDescending(g => g.Key)
            .Select(g => new
            {
                Year = g.Key,
                Total = g.Sum(x => x.r.Regalia),
                Employees = g.Count(),
                PayDate = g.Max(x => x.r.FecPago)
            })
            .FirstOrDefaultAsync(ct);

        // Ano is turned into text with the invariant culture so the year shows without
        // culture-specific formatting.
        if (regaliaYears != null)
            result.Add(new YearEndPayment("Regalía", regaliaYears.Year.ToString(CultureInfo.InvariantCulture),
                regaliaYears.Total, regaliaYears.Employees, regaliaYears.PayDate));

        // Same query as for regalía, over NomBonificacions and summing Monto.
        var bonusYears = await db.NomBonificacions.AsNoTracking()
            .Join(EmployeeDashboardQueries.Employees(db, filter), b => new {b.CiaCodigo, b.EmpCod},
                e => new {e.CiaCodigo, e.EmpCod}, (b, e) => new {b, e})
            .GroupBy(x => x.b.Ano)
            .OrderByDescending(g => g.Key)
            .Select(g => new
            {
                Year = g.Key,
                Total = g.Sum(x => x.b.Monto),
                Employees = g.Count(),
                PayDate = g.Max(x => x.b.FecPago)
            })
            .FirstOrDefaultAsync(ct);

        // The bonus year is already text and is only trimmed.
        if (bonusYears != null)
            result.Add(new YearEndPayment("Bonificación", bonusYears.Year?.Trim(),
                bonusYears.Total, bonusYears.Employees, bonusYears.PayDate));

        return result;
    }

    /// <summary>
    /// Explains the change in cost between the comparison period and the current one as steps: new
    /// employees, departed employees and, for employees in both, the change in salary, commission,
    /// other income and employer share.
    /// </summary>
    public static async Task<PayrollCostBridge> GetCostBridgeAsync(DashboardFilter filter, CancellationToken ct)
    {
        // Both periods are keyed by employee code, each employee's cost summed over all of their
        // lines in the period.
        var current = EmployeeCost.ByEmployee(await LoadLinesAsync(filter, ct));
        var previousLines = await LoadLinesAsync(filter.GetPrevious(), ct);
        var previous = EmployeeCost.ByEmployee(previousLines);

        // Entries add the full cost of new employees and exits subtract the full cost of departed
        // ones, so totalBefore plus all six steps equals totalAfter. Example: before A = 100, B =
        // 50; now A = 120, C = 30 gives entries 30, exits -50 and 20 spread over A's components,
        // and 150 + 30 - 50 + 20 = 150.
        decimal entries = 0, exits = 0, salary = 0, commission = 0, other = 0, employer = 0;
        var entryCount = 0;
        var exitCount = 0;

        foreach (var (code, now) in current)
        {
            // An employee found only in the current period counts whole as an entry and adds
            // nothing to the component changes.
            if (!previous.TryGetValue(code, out var before))
            {
                entries += now.Cost;
                entryCount++;
                continue;
            }

            salary += now.Salary - before.Salary;
            commission += now.Commission - before.Commission;
            other += now.Other - before.Other;
            employer += now.Employer - before.Employer;
        }

        // A second pass over the comparison period finds employees who no longer appear.
        foreach (var (code, before) in previous)
        {
            if (current.ContainsKey(code))
                continue;

            exits -= before.Cost;
            exitCount++;
        }

        var totalBefore = previous.Values.Sum(e => e.Cost);
        var totalAfter = current.Values.Sum(e => e.Cost);

        var steps = new[]
        {
            new CostBridgeStep("Entradas",
                $"{entryCount} {(entryCount == 1 ? "empleado nuevo" : "empleados nuevos")} en la nómina", entries),
            new CostBridgeStep("Salidas",
                $"{exitCount} {(exitCount == 1 ? "empleado que ya no está" : "empleados que ya no están")} en la nómina", exits),
            new CostBridgeStep("Sueldos", "Cambio de sueldo de los empleados que siguen", salary),
            new CostBridgeStep("Comisiones", "Cambio de comisiones de los empleados que siguen", commission),
            new CostBridgeStep("Otros ingresos", "Otros ingresos, vacaciones y vehículo de los empleados que siguen", other),
            new CostBridgeStep("Aportes", "Cambio de aportes patronales de los empleados que siguen", employer),
        };

        // The last argument tells whether the comparison period had any lines at all, taken from
        // the raw line list.
        return new PayrollCostBridge(totalBefore, totalAfter, steps, entryCount, exitCount, previousLines.Count > 0);
    }

    /// <summary>
    /// Per-employee form of the cost bridge: one row per employee code found in either period,
    /// ordered by the size of the cost change.
    /// </summary>
    public static async Task<DataTable> GetCostBridgeDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var current = EmployeeCost.ByEmployee(await LoadLinesAsync(filter, ct));
        var previous = EmployeeCost.ByEmployee(await LoadLinesAsync(filter.GetPrevious(), ct));

        var table = new DataTable("Puente de variación");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Movimiento", typeof(string));
        foreach (var column in new[] {"Costo anterior", "Costo actual", "Diferencia", "Dif. sueldo", "Dif. comisión", "Dif. otros ingresos", "Dif. aportes"})
            table.Columns.Add(column, typeof(decimal));

        // Stands in for the missing side with all amounts zero, so a new employee's differences
        // equal their current values and a departed one's are the negatives of their previous
        // values.
        var empty = new EmployeeCost(null!, null!, 0m, 0m, 0m, 0m);

        // The union yields each employee code once, even when it appears in both periods.
        foreach (var code in current.Keys.Union(previous.Keys))
        {
            var isNew = !previous.TryGetValue(code, out var before);
            var isGone = !current.TryGetValue(code, out var now);
            before ??= empty;
            now ??= empty;

            // The name falls back to the previous period for departed employees; the cost columns
            // and the employer difference are rounded to two decimals, the salary, commission and
            // other-income differences are not.
            table.Rows.Add(code, now.EmpNom ?? before.EmpNom,
                isNew ? "Entrada" : isGone ? "Salida" : "Sigue",
                Math.Round(before.Cost, 2), Math.Round(now.Cost, 2),
                Math.Round(now.Cost - before.Cost, 2),
                now.Salary - before.Salary, now.Commission - before.Commission,
                now.Other - before.Other, Math.Round(now.Employer - before.Employer, 2));
        }

        // Rows are ordered by the absolute difference, so a change of -80 comes before one of 50.
        var sorted = table.AsEnumerable()
            .OrderByDescending(r => Math.Abs(r.Field<decimal>("Diferencia")))
            .ToList();

        // Clone copies only the schema; importing the sorted rows gives a table whose row order is
        // the sorted order.
        var result = table.Clone();
        foreach (var row in sorted)
            result.ImportRow(row);

        return result;
    }

    /// <summary>
    /// One row per payroll line of the filter, ordered by employee name and then by period end,
    /// with department and cost-center codes resolved to names.
    /// </summary>
    public static async Task<DataTable> GetPayrollDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var lines = await LoadLinesAsync(filter, ct);

        using var db = new JaltanixContext();
        var departments = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);
        var centers = await EmployeeDashboardQueries.GetCostCenterNamesAsync(db, filter.CiaCodigo, ct);

        var table = new DataTable("Nómina");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Departamento", typeof(string));
        table.Columns.Add("Centro de costo", typeof(string));
        table.Columns.Add("Nómina", typeof(string));
        // Date columns are DateTime, so DateOnly values are converted at midnight when rows are
        // added.
        table.Columns.Add("Desde", typeof(DateTime));
        table.Columns.Add("Hasta", typeof(DateTime));
        foreach (var column in new[] {"Sueldo", "Otros ingresos", "Comisión", "Vacaciones", "Vehículo", "Total ingresos", "Retenciones", "Descuentos", "Neto", "Aporte patronal", "Costo empresa"})
            table.Columns.Add(column, typeof(decimal));

        foreach (var l in lines.OrderBy(l => l.EmpNom).ThenBy(l => l.End))
        {
            table.Rows.Add(l.EmpCod, l.EmpNom, EmployeeDashboardQueries.NameOrCode(departments, l.DepCodigo),
                EmployeeDashboardQueries.NameOrCode(centers, l.Numcen), l.TypeName,
                l.Start.ToDateTime(TimeOnly.MinValue), l.End.ToDateTime(TimeOnly.MinValue),
                l.Salary, l.OtherIncome, l.Commission, l.Vacation, l.Vehicle,
                l.Income, l.Retentions, l.Discounts, l.Net, Math.Round(l.Employer, 2), Math.Round(l.Cost, 2));
        }

        return table;
    }

    /// <summary>
    /// Table form of GetOpenPayrollsAsync, keeping its pay-date order and its day count.
    /// </summary>
    public static async Task<DataTable> GetOpenPayrollDetailAsync(
        DashboardFilter filter, DateOnly today, CancellationToken ct)
    {
        var table = new DataTable("Nóminas abiertas");
        table.Columns.Add("Nómina", typeof(string));
        table.Columns.Add("Desde", typeof(DateTime));
        table.Columns.Add("Hasta", typeof(DateTime));
        table.Columns.Add("Fecha de pago", typeof(DateTime));
        table.Columns.Add("Empleados", typeof(int));
        table.Columns.Add("Días para el pago", typeof(int));

        foreach (var p in await GetOpenPayrollsAsync(filter, today, ct))
            table.Rows.Add(p.TypeName, p.Start.ToDateTime(TimeOnly.MinValue),
                p.End.ToDateTime(TimeOnly.MinValue), p.PayDate.ToDateTime(TimeOnly.MinValue),
                p.Employees, p.DaysToPay);

        return table;
    }

    /// <summary>
    /// Table form of GetLoansAsync in the same balance order; a loan without a date gets DBNull so
    /// the DateTime column accepts it.
    /// </summary>
    public static async Task<DataTable> GetLoanDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var table = new DataTable("Préstamos");
        table.Columns.Add("Código", typeof(string));
        table.Columns.Add("Nombre", typeof(string));
        table.Columns.Add("Tipo", typeof(string));
        table.Columns.Add("Fecha", typeof(DateTime));
        table.Columns.Add("Monto", typeof(decimal));
        table.Columns.Add("Balance", typeof(decimal));
        table.Columns.Add("Empleado activo", typeof(string));

        foreach (var l in await GetLoansAsync(filter, ct))
            table.Rows.Add(l.EmpCod, l.EmpNom, l.TypeName, (object?)l.Date?.ToDateTime(TimeOnly.MinValue) ?? DBNull.Value,
                l.Amount, l.Balance, l.IsActiveEmployee ? "Sí" : "No");

        return table;
    }

    /// <summary>
    /// Cost of one employee summed over all of their lines in one period; Other holds other income,
    /// vacation and vehicle amounts together, the same grouping as the bridge's "Otros ingresos"
    /// step.
    /// </summary>
    private sealed record EmployeeCost(
        string EmpCod,
        string? EmpNom,
        decimal Salary,
        decimal Commission,
        decimal Other,
        decimal Employer)
    {
        public decimal Cost => Salary + Commission + Other + Employer;

        /// <summary>
        /// Groups by the trimmed employee code from LoadLinesAsync and takes the name from the
        /// first line of each group.
        /// </summary>
        public static Dictionary<string, EmployeeCost> ByEmployee(IEnumerable<PayrollLine> lines)
            => lines.GroupBy(l => l.EmpCod).ToDictionary(g => g.Key, g => new EmployeeCost(
                g.Key, g.First().EmpNom,
                g.Sum(l => l.Salary),
                g.Sum(l => l.Commission),
                g.Sum(l => l.OtherIncome + l.Vacation + l.Vehicle),
                g.Sum(l => l.Employer)));
    }

    /// <summary>
    /// Loads the detail lines whose issue header ends within the filter's period, both bounds
    /// included, and turns each into a PayrollLine with its share of employer contributions.
    /// </summary>
    internal static async Task<List<PayrollLine>> LoadLinesAsync(DashboardFilter filter, CancellationToken ct)
    {
        using var db = new JaltanixContext();

        var query = db.Detalles.AsNoTracking()
            .Where(d => d.CiaCodigo == filter.CiaCodigo
                        && d.Encabezado.FechaFinal >= filter.PeriodStart
                        && d.Encabezado.FechaFinal <= filter.PeriodEnd);

        if (filter.PayrollTypeId is { } typeId)
            query = query.Where(d => d.TipoNominaId == typeId);

        // The sequence filter applies only when the period kind is Payroll, narrowing the load to
        // one issue of the payroll type.
        if (filter.Kind == PeriodKind.Payroll && filter.PayrollSequence is { } sequence)
            query = query.Where(d => d.TipoNominaSecuencia == sequence);

        // Header and payroll type columns come through navigation properties, so lines and their
        // header data arrive in one query.
        var rows = await query.Select(d => new
        {
            d.TipoNominaId,
            d.TipoNominaSecuencia,
            d.TipoNomina.TipoDescripcion,
            d.Encabezado.FechaInicio,
            d.Encabezado.FechaFinal,
            d.Encabezado.FechaPago,
            d.Encabezado.TipoEstado,
            d.Encabezado.TotalAfpPatrono,
            d.Encabezado.TotalSfsPatrono,
            d.EmpCod,
            d.EmpNom,
            d.DepCodigo,
            d.Numcen,
            d.EmpSue,
            d.OtrosIngresos,
            d.Comision,
            d.MontoVacaciones,
            d.MontoVehiculo,
            d.DescAfp,
            d.DescSfs,
            d.DescIsr,
            d.DescSegMedico,
            d.OtrosDescuentos,
            d.DescPrestamos
        }).ToListAsync(ct);

        // Department and cost-center filters are applied after loading, comparing trimmed codes,
        // because the employer split below needs the totals of the whole issue.
        var depFilter = filter.DepCodigo?.Trim();
        var numcenFilter = filter.Numcen?.Trim();
        var lines = new List<PayrollLine>(rows.Count);

        // The employer pension contributions live on the issue header, not on the employee line.
        // Within one issue they are split by each line's share of the employee pension contribution.
        foreach (var issue in rows.GroupBy(r => (r.TipoNominaId, r.TipoNominaSecuencia)))
        {
            // These totals include lines the filters will skip, so a kept line gets the same
            // employer share it would get with no filter.
            var totalAfp = issue.Sum(r => r.DescAfp);
            var totalSfs = issue.Sum(r => r.DescSfs);
            var employees = issue.Count();

            foreach (var r in issue)
            {
                if (!string.IsNullOrEmpty(depFilter) && r.DepCodigo?.Trim() != depFilter)
                    continue;

                if (!string.IsNullOrEmpty(numcenFilter) && r.Numcen?.Trim() != numcenFilter)
                    continue;

                // Example: an issue with TotalAfpPatrono 1,000 and employee AFP totaling 300 gives
                // a line with DescAfp 30 a share of 100; when no line has employee AFP, four lines
                // get 250 each. SFS is split the same way.
                var employer = (totalAfp > 0 ? r.TotalAfpPatrono * r.DescAfp / totalAfp : r.TotalAfpPatrono / employees)
                               + (totalSfs > 0 ? r.TotalSfsPatrono * r.DescSfs / totalSfs : r.TotalSfsPatrono / employees);

                // Retentions add the AFP, SFS, ISR and medical insurance deductions, discounts add
                // other discounts and loan payments, and a missing vehicle amount counts as zero.
                lines.Add(new PayrollLine(
                    r.TipoNominaId,
                    r.TipoNominaSecuencia,
                    r.TipoDescripcion?.Trim(),
                    r.FechaInicio,
                    r.FechaFinal,
                    r.FechaPago,
                    r.TipoEstado == NominaAbierta,
                    r.EmpCod?.Trim(),
                    r.EmpNom?.Trim(),
                    r.DepCodigo?.Trim(),
                    r.Numcen?.Trim(),
                    r.EmpSue,
                    r.OtrosIngresos,
                    r.Comision,
                    r.MontoVacaciones,
                    r.MontoVehiculo ?? 0,
                    r.DescAfp + r.DescSfs + r.DescIsr + r.DescSegMedico,
                    r.OtrosDescuentos + r.DescPrestamos,
                    employer));
            }
        }

        return lines;
    }

    /// <summary>
    /// Groups payroll lines by a dimension code and resolves the code to its name. Groups with
    /// no cost are left out.
    /// </summary>
    private static IReadOnlyList<CategoryAmount> GroupCost(
        IEnumerable<PayrollLine> lines,
        Func<PayrollLine, string?> key,
        Dictionary<string, string> names)
        => lines.GroupBy(key)
            .Select(g => new CategoryAmount(EmployeeDashboardQueries.NameOrCode(names, g.Key), g.Sum(l => l.Cost)))
            .Where(c => c.Amount != 0)
            .OrderByDescending(c => c.Amount)
            .ToList();
}
