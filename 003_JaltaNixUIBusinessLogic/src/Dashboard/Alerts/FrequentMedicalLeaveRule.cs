/*
 * Builds a dashboard warning listing employees whose medical leaves started within a three-month
 * window. It joins leave records to the filtered active employees on company and employee code and
 * groups them per employee in the database. Employees meeting the threshold become items, highest
 * count first, and null is returned when nobody qualifies.
 */
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Empleados con tres o más licencias médicas en los últimos tres meses.
/// </summary>
public sealed class FrequentMedicalLeaveRule : IAlertRule
{
    private const int MinLeaves = AlertThresholds.MedicalLeavesPerQuarter;

    public string Name => "Licencias médicas frecuentes";

    public DashboardModules RequiredModules => DashboardModules.RecursosHumanos | DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        var filter = context.Filter;
        // Ends the window at the earlier of the period end and today, so a future period end never
        // reaches past today.
        var to = filter.PeriodEnd < context.Today ? filter.PeriodEnd : context.Today;
        // Both bounds are inclusive, e.g. to = 15 June gives from = 16 March.
        var from = to.AddMonths(-3).AddDays(1);

        using var db = new JaltanixContext();
        var offenders = await db.NomLicenciasMedicas.AsNoTracking()
            .Join(
                Queries.EmployeeDashboardQueries.ActiveEmployees(db, filter),
                l => new { l.CiaCodigo, l.EmpCod },
                e => new { e.CiaCodigo, e.EmpCod },
                (l, e) => new { l, e })
            .Where(x => x.l.LicFechaInicial >= from && x.l.LicFechaInicial <= to)
            .GroupBy(x => new { x.e.EmpCod, x.e.EmpNom }, x => x.l)
            .Where(g => g.Count() >= MinLeaves)
            .Select(g => new
            {
                EmpNom = g.Key.EmpNom,
                Count = g.Count(),
                Days = g.Sum(l => l.LicDias)
            })
            .ToListAsync(ct);

        var items = offenders
            .OrderByDescending(r => r.Count)
            .Select(r =>
            {
                var name = r.EmpNom?.Trim();
                // Days print with at most one decimal and a culture-independent point, so 4.5
                // shows as "4.5" and 3 as "3".
                return new AlertItem(
                    name,
                    $"{r.Count} licencias ({r.Days.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture)} días) entre el {AlertText.Date(from)} y el {AlertText.Date(to)}");
            })
            .ToList();

        // Null means the rule raises no alert.
        return items.Count == 0
            ? null
            : new DashboardAlert(
                Name,
                AlertSeverity.Warning,
                $"{AlertText.Count(items.Count, "empleado", "empleados")} con {MinLeaves} o más licencias en tres meses",
                AlertText.Names(items),
                items);
    }
}
