/*
 * Builds a dashboard warning for active employees lacking a bank account, a pension fund or an
 * identity document. EvaluateAsync opens its own database context, loads a name-ordered projection
 * of the employees that the context filter selects, then checks each row in memory and turns every
 * row with gaps into an item naming what is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;

using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Active employees missing bank account, pension fund or identification.
/// </summary>
public sealed class IncompleteEmployeeDataRule : IAlertRule
{
    public string Name => "Datos incompletos del empleado";

    /// <summary>
    /// Combines both module flags into one value: bits 1 and 2, so 3.
    /// </summary>
    public DashboardModules RequiredModules =>
        DashboardModules.RecursosHumanos | DashboardModules.Nomina;

    public async Task<DashboardAlert> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        // Disposed when the method returns, after the list has been fully loaded.
        using var db = new JaltanixContext();

        var missing = await EmployeeDashboardQueries.ActiveEmployees(db, context.Filter)
            .OrderBy(e => e.EmpNom)
            .Select(e => new
            {
                e.EmpNom,
                e.EmpCuenban,
                e.EmpAfp,
                e.AdmFondosId,
                // Either identifier counts.
                e.EmpCed,
                e.EmpNumeropasaporte
            })
            .ToListAsync(ct);

        var withGaps = new List<AlertItem>();

        foreach (var employee in missing)
        {
            var gaps = new List<string>();

            if (string.IsNullOrWhiteSpace(employee.EmpCuenban))
                gaps.Add("cuenta bancaria");

            // A null or zero fund id counts as missing only if the AFP text is also blank; id 0
            // with AFP "  " adds AFP, id 3 does not.
            if ((employee.AdmFondosId ?? 0) == 0 && string.IsNullOrWhiteSpace(employee.EmpAfp))
                gaps.Add("AFP");

            if (string.IsNullOrWhiteSpace(employee.EmpCed) &&
                string.IsNullOrWhiteSpace(employee.EmpNumeropasaporte))
                gaps.Add("documento de identidad");

            if (gaps.Count > 0)
                withGaps.Add(new AlertItem(employee.EmpNom?.Trim(), $"Falta: {string.Join(", ", gaps)}"));
        }

        // With no gaps the rule returns null rather than an alert with zero items.
        return withGaps.Count == 0
            ? null
            : new DashboardAlert(
                Name,
                AlertSeverity.Warning,
                $"{AlertText.Count(withGaps.Count, "empleado activo", "empleados activos")} con datos incompletos",
                AlertText.Names(withGaps),
                withGaps);
    }
}
