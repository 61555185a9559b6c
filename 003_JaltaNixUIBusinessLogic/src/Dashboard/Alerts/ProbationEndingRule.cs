/*
 * Produces a warning alert for active employees whose probation ends within the next
 * ProbationNoticeDays days, counting probation as ProbationMonths from the hire date. It converts
 * the end-date window into a hire-date window so the database can filter on EmpFechai. It then
 * recomputes each end date in memory to describe how many days remain. The result is null when no
 * employee matches.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Empleados activos cuyo período de prueba (3 meses desde su ingreso) termina
/// hoy o dentro de los próximos 15 días.
/// </summary>
public sealed class ProbationEndingRule : IAlertRule
{
    public string Name => "Fin del período de prueba";
    public DashboardModules RequiredModules => DashboardModules.RecursosHumanos | DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        DateOnly today = context.Today;
        // Both window edges are shifted back by the probation length, so hire dates between
        // hiredFrom and hiredTo have probation ending from today up to today plus the notice days,
        // measured in calendar months.
        DateOnly hiredFrom = today.AddMonths(-AlertThresholds.ProbationMonths);
        DateOnly hiredTo = today.AddDays(AlertThresholds.ProbationNoticeDays).AddMonths(-AlertThresholds.ProbationMonths);
        using var db = new JaltanixContext();

        var rows = await EmployeeDashboardQueries.ActiveEmployees(db, context.Filter)
            .Where(e => e.EmpFechai >= hiredFrom && e.EmpFechai <= hiredTo)
            .OrderBy(e => e.EmpFechai)
            .Select(e => new { e.EmpNom, e.EmpFechai })
            .ToListAsync(ct);

        List<AlertItem> items = rows
            .Select(e =>
            {
                DateOnly ends = e.EmpFechai.AddMonths(AlertThresholds.ProbationMonths);
                // DayNumber subtraction gives whole days, and a zero or negative result is shown
                // as "hoy".
                int daysLeft = ends.DayNumber - today.DayNumber;
                return new AlertItem(
                    e.EmpNom?.Trim(),
                    $"Ingresó el {AlertText.Date(e.EmpFechai)}; la prueba termina {(daysLeft <= 0 ? "hoy" : "en " + AlertText.Count(daysLeft, "día", "días"))} ({AlertText.Date(ends)})");
            })
            .ToList();

        // When no employee matches, the method returns null instead of an empty alert.
        return items.Count == 0
            ? null
            : new DashboardAlert(
                Name,
                AlertSeverity.Warning,
                $"{AlertText.Count(items.Count, "período de prueba termina", "períodos de prueba terminan")} en {AlertThresholds.ProbationNoticeDays} días o menos",
                AlertText.Names(items),
                items);
    }
}
