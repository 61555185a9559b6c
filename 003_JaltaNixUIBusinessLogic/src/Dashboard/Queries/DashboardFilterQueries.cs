using System.Globalization;
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>
/// Lookups that feed the dashboard's filter bar. Departments and cost centers are only offered
/// when at least one employee of the company is assigned to them.
/// </summary>
public static class DashboardFilterQueries
{
    /// <summary>The payroll header state that marks an open payroll ('A' = abierta).</summary>
    private const char NominaAbierta = 'A';

    /// <summary>
    /// Month abbreviations in the labels follow this culture's names rather than the server's
    /// culture.
    /// </summary>
    private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

    public static async Task<IReadOnlyList<FilterOption>> GetDepartmentsAsync(
        string ciaCodigo, CancellationToken ct)
    {
        using var db = new JaltanixContext();
        // This set of codes is loaded first, and the department rows are filtered against it in
        // memory.
        var used = await db.NomEmpleados.AsNoTracking()
            .Where(e => e.CiaCodigo == ciaCodigo)
            .Select(e => e.DepCodigo.Trim())
            .Distinct()
            .ToListAsync(ct);
        var rows = await db.NomDepartamentos.AsNoTracking()
            .Where(d => d.CiaCodigo == ciaCodigo)
            .Select(d => new { Code = d.DepCodigo.Trim(), d.DepNombre })
            .ToListAsync(ct);

        // Codes are trimmed on both sides before matching, so padded database values still compare
        // equal. Blank codes are dropped. DistinctBy keeps the first row when trimming makes two
        // codes collide.
        return rows
            .Where(d => d.Code.Length > 0 && used.Contains(d.Code))
            .Select(d => new FilterOption(d.Code, d.DepNombre?.Trim()))
            .DistinctBy(d => d.Code)
            .OrderBy(d => d.Name)
            .ToList();
    }

    public static async Task<IReadOnlyList<FilterOption>> GetCostCentersAsync(
        string ciaCodigo, CancellationToken ct)
    {
        using var db = new JaltanixContext();
        var used = await db.NomEmpleados.AsNoTracking()
            .Where(e => e.CiaCodigo == ciaCodigo)
            .Select(e => e.Numcen.Trim())
            .Distinct()
            .ToListAsync(ct);
        var rows = await db.Cntrecens.AsNoTracking()
            .Where(c => c.CiaCodigo == ciaCodigo)
            .Select(c => new { Code = c.Numecen.Trim(), c.Desccen })
            .ToListAsync(ct);

        // Same matching as for departments: trimmed, non-blank cost centre codes that at least one
        // employee of the company uses, one option per code.
        return rows
            .Where(c => c.Code.Length > 0 && used.Contains(c.Code))
            .Select(c => new FilterOption(c.Code, c.Desccen?.Trim()))
            .DistinctBy(c => c.Code)
            .OrderBy(c => c.Name)
            .ToList();
    }

    /// <summary>
    /// One option per calendar month, newest first, starting at <paramref name="today"/>'s month.
    /// </summary>
    public static IReadOnlyList<DashboardPeriod> GetMonthPeriods(DateOnly today, int count) =>
        Enumerable.Range(0, count)
            .Select(i => DashboardPeriod.ForMonth(today.AddMonths(-i)))
            .ToList();

    /// <summary>
    /// Consecutive half-months (1–15 / 16–end of month), newest first, starting at
    /// <paramref name="today"/>'s half.
    /// </summary>
    public static IReadOnlyList<DashboardPeriod> GetHalfMonthPeriods(
        DateOnly today, int count)
    {
        var periods = new List<DashboardPeriod>(count);
        var current = DashboardPeriod.ForHalfMonth(today);
        // A count of zero or less leaves the loop at once and returns an empty list.
        while (periods.Count < count)
        {
            periods.Add(current);
            // Stepping back one day from the current half's start always lands in the half before.
            // From 16 March it lands on 15 March (1–15 March); from 1 March it lands on the last
            // day of February (16–end of February).
            current = DashboardPeriod.ForHalfMonth(current.Start.AddDays(-1));
        }
        return periods;
    }

    public static async Task<IReadOnlyList<FilterOption>> GetPayrollTypesAsync(
        string ciaCodigo, CancellationToken ct)
    {
        using var db = new JaltanixContext();
        // Only payroll types with at least one header are offered, so a chosen type always has
        // runs to list.
        var rows = await db.TiposNominas.AsNoTracking()
            .Where(t => t.CiaCodigo == ciaCodigo && t.Encabezados.Any())
            .OrderBy(t => t.TipoDescripcion)
            .Select(t => new { t.Id, t.TipoDescripcion })
            .ToListAsync(ct);

        // The id is written with the invariant culture so the option value parses back the same
        // under any UI culture.
        return rows
            .Select(t => new FilterOption(t.Id.ToString(CultureInfo.InvariantCulture),
                                          t.TipoDescripcion?.Trim()))
            .ToList();
    }

    /// <summary>
    /// The latest <see cref="JaltaNix.Data.Models.Encabezado.FechaFinal"/> of the company's
    /// payroll headers, or null when there are none.
    /// <para/>
    /// Pass a payroll id to scope the date; null lets every header in.
    /// </summary>
    public static async Task<DateOnly?> GetLastPayrollDateAsync(
        string ciaCodigo, int? payrollTypeId, CancellationToken ct)
    {
        using var db = new JaltanixContext();
        // The cast to DateOnly? lets MaxAsync return null when no header matches. A non-nullable
        // max over an empty set would throw instead.
        return await db.Encabezados.AsNoTracking()
            .Where(h => h.CiaCodigo == ciaCodigo
                     && (payrollTypeId == null || h.Id == payrollTypeId))
            .MaxAsync(h => (DateOnly?)h.FechaFinal, ct);
    }

    public static async Task<IReadOnlyList<DashboardPeriod>> GetPayrollPeriodsAsync(
        string ciaCodigo, int payrollTypeId, int count, CancellationToken ct)
    {
        using var db = new JaltanixContext();
        // Runs sharing an end date are ordered by sequence, newest first. This keeps Take(count)
        // and FindPrevious stable across calls.
        var rows = await db.Encabezados.AsNoTracking()
            .Where(h => h.CiaCodigo == ciaCodigo && h.Id == payrollTypeId)
            .OrderByDescending(h => h.FechaFinal)
            .ThenByDescending(h => h.TipoSecuencia)
            .Take(count)
            .Select(h => new
            {
                h.Id,
                h.TipoSecuencia,
                h.FechaInicio,
                h.FechaFinal,
                h.TipoEstado
            })
            .ToListAsync(ct);

        // The date range is the label, marked when the payroll is still open.
        return rows
            .Select(h => new DashboardPeriod(
                h.FechaInicio.ToString("dd MMM", Spanish)
                    + " – " + h.FechaFinal.ToString("dd MMM yyyy", Spanish)
                    + (h.TipoEstado == NominaAbierta ? " (abierta)" : string.Empty),
                h.FechaInicio,
                h.FechaFinal,
                PeriodKind.Payroll,
                PayrollTypeId: h.Id,
                PayrollSequence: h.TipoSecuencia))
            .ToList();
    }

    /// <summary>
    /// The period that follows <paramref name="period"/> in <paramref name="periods"/> (sorted
    /// newest first), i.e. the prior payroll run. Returns null unless
    /// <paramref name="period"/> is a payroll period.
    /// </summary>
    public static DashboardPeriod? FindPrevious(
        IReadOnlyList<DashboardPeriod> periods, DashboardPeriod period)
    {
        // Month and half-month periods carry no run order, so only payroll periods get a previous
        // entry. A null period also lands here and returns null.
        if (period?.Kind != PeriodKind.Payroll)
            return null;

        // SkipWhile finds the run by position in the list.
        return periods.SkipWhile(p => p != period).Skip(1).FirstOrDefault();
    }
}
