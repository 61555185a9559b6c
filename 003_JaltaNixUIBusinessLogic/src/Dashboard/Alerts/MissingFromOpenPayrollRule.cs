using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>
/// Active employees who are not included in the open ('A') payroll of their payroll type.
/// </summary>
/// <remarks>
/// An open payroll is one in state 'A'. Each active employee hired on or before the
/// payroll's FechaFinal is checked against the open payroll of their own payroll type.
/// Inclusion is read from the EmpCod values stored in each open payroll's details.
/// </remarks>

public sealed class MissingFromOpenPayrollRule : IAlertRule
{
    /// <summary>
    /// Payroll header state that marks a payroll as still open; only headers in this state are
    /// checked.
    /// </summary>
    private const char NominaAbierta = 'A';

    public string Name => "Empleado fuera de la nómina abierta";

    public DashboardModules RequiredModules => DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        var filter = context.Filter;
        var db = new JaltanixContext();
        try
        {
            // Payrolls with no detail rows are dropped after loading, so an open payroll nobody
            // has been added to yet raises no alert for its whole type.
            var payrolls = (await db.Encabezados.AsNoTracking()
                    .Where(h => h.CiaCodigo == filter.CiaCodigo
                          && h.TipoEstado == NominaAbierta
                          && (filter.PayrollTypeId == null || h.Id == filter.PayrollTypeId))
                    .Select(h => new
                    {
                        h.Id,
                        TipoDescripcion = h.IdNavigation.TipoDescripcion,
                        h.FechaFinal,
                        Employees = h.Detalles.Select(d => d.EmpCod).ToList()
                    })
                    .ToListAsync(ct))
                .Where(p => p.Employees.Count > 0)
                .ToList();

            // No open payroll with employees means nothing to compare against, so the rule reports
            // no alert rather than an empty one.
            if (payrolls.Count == 0)
                return null;

            var employees = await JaltaNix.UI.BusinessLogic.Dashboard.Queries.EmployeeDashboardQueries
                .ActiveEmployees(db, filter)
                .Select(e => new
                {
                    e.EmpCod,
                    e.EmpNom,
                    e.TipoNominaId,
                    e.EmpFechai
                })
                .ToListAsync(ct);

            var items = new List<AlertItem>();

            foreach (var payroll in payrolls)
            {
                // Codes are trimmed on both sides before comparing, so padded values in details
                // and employees still match; a null code stays null.
                var included = payroll.Employees.Select(c => c?.Trim()).ToHashSet();

                // An employee is only checked against the payroll whose Id equals their
                // TipoNominaId, and only if hired on or before its FechaFinal; one hired after the
                // closing date is not expected in it.
                items.AddRange(employees
                    .Where(e => e.TipoNominaId == payroll.Id && e.EmpFechai <= payroll.FechaFinal
                                && !included.Contains(e.EmpCod?.Trim()))
                    .OrderBy(e => e.EmpNom)
                    .Select(e => new AlertItem(
                        e.EmpNom?.Trim(),
                        $"No está en {payroll.TipoDescripcion?.Trim()} (cierra el {AlertText.Date(payroll.FechaFinal)})")));
            }

            return items.Count == 0
                ? null
                : new DashboardAlert(
                    Name,
                    AlertSeverity.Warning,
                    $"{AlertText.Count(items.Count, "empleado activo", "empleados activos")} fuera de la nómina abierta",
                    AlertText.Names(items),
                    items);
        }
        finally
        {
            db.Dispose();
        }
    }
}
