/*
 * Raises a critical alert for payroll loans whose employee is flagged as inactive. It fetches
 * loans for the dashboard filter and keeps the inactive ones. It then summarises their count,
 * total balance and names, with one item per loan showing its type and balance.
 */
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>Loans of companies whose employee is inactive while the debt is not cancelled.</summary>
public sealed class InactiveEmployeeLoanRule : IAlertRule
{
    public string Name => "Préstamo de empleado inactivo";

    public DashboardModules RequiredModules => DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        var loans = (await PayrollDashboardQueries.GetLoansAsync(context.Filter, ct))
            .Where(l => !l.IsActiveEmployee)
            .ToList();

        // Returning null here means no alert is produced.
        if (loans.Count == 0)
            return null;

        var items = loans.Select(l => new AlertItem(
            l.EmpNom,
            l.TypeName + ": balance de " + AlertText.Money(l.Balance))).ToList();

        // The detail text sums the balances of the kept loans only.
        return new DashboardAlert(
            Name,
            AlertSeverity.Critical,
            AlertText.Count(loans.Count, "préstamo", "préstamos") + " con balance de empleados inactivos",
            AlertText.Money(loans.Sum(l => l.Balance)) + " por cobrar · " + AlertText.Names(items),
            items);
    }
}
