/*
 * Produces a warning alert listing active employees whose salary is positive but below the
 * company's configured SalarioCotizable, ordered from the lowest salary up. It reads the minimum
 * first and returns null when that value is missing or not positive. Otherwise it queries
 * employees through the shared ActiveEmployees filter on the same context and turns each shortfall
 * into an alert item.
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
/// Empleados activos con sueldo por debajo del <c>SalarioCotizable</c> configurado.
/// Si la empresa no tiene ese valor (o es 0), la regla se omite: no hay mínimo que comparar.
/// </summary>
public sealed class BelowMinimumWageRule : IAlertRule
{
    public string Name => "Sueldo bajo el mínimo cotizable";
    public DashboardModules RequiredModules => DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        using var db = new JaltanixContext();

        // FirstOrDefaultAsync yields 0 when the company has no configuration row, and the next
        // check treats that the same as an unset minimum.
        decimal minimum = await db.Configuraciones.AsNoTracking()
            .Where(c => c.CiaCodigo == context.Filter.CiaCodigo)
            .Select(c => c.SalarioCotizable)
            .FirstOrDefaultAsync(ct);

        if (minimum <= 0)
            return null;

        var low = await EmployeeDashboardQueries.ActiveEmployees(db, context.Filter)
            .Where(e => e.EmpSue > 0 && e.EmpSue < minimum)
            .OrderBy(e => e.EmpSue)
            .Select(e => new { e.EmpNom, e.EmpSue })
            .ToListAsync(ct);

        if (low.Count == 0)
            return null;

        List<AlertItem> items = low
            .Select(e => new AlertItem(e.EmpNom?.Trim(), $"Sueldo de {AlertText.Money(e.EmpSue)}, {AlertText.Money(minimum - e.EmpSue)} por debajo del mínimo de {AlertText.Money(minimum)}"))
            .ToList();

        return new DashboardAlert(
            Name,
            AlertSeverity.Warning,
            $"{AlertText.Count(items.Count, "empleado gana", "empleados ganan")} menos del salario mínimo cotizable",
            "Mínimo configurado: " + AlertText.Money(minimum) + " · " + AlertText.Names(items),
            items);
    }
}
