/*
 * Raises a warning for vacation requests still in status 'P' whose age in days exceeds the shared
 * threshold. Requests come from the HR dashboard query for the filter and are measured against the
 * context's Today. The results are listed oldest first, each with its age and date range.
 */
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>Vacation requests pending approval for more than a week.</summary>
public sealed class PendingVacationRule : IAlertRule
{
    private const char PendingStatus = 'P';

    private const int PendingThresholdDays = AlertThresholds.PendingVacationDays;

    public string Name => "Vacaciones sin aprobar";

    public DashboardModules RequiredModules => DashboardModules.RecursosHumanos | DashboardModules.Nomina;

    public async Task<DashboardAlert?> EvaluateAsync(AlertContext context, CancellationToken ct)
    {
        // Age is the difference in DayNumber and must be strictly greater than the threshold: with
        // a threshold of 7, a request 7 days old is left out and one 8 days old is included.
        var items = (await HrDashboardQueries.GetVacationRequestsAsync(context.Filter, ct))
            .Where(v => v.Status == PendingStatus && context.Today.DayNumber - v.RequestedOn.DayNumber > PendingThresholdDays)
            .OrderBy(v => v.RequestedOn)
            .Select(v => new AlertItem(
                v.EmpNom,
                "Solicitada hace " + (context.Today.DayNumber - v.RequestedOn.DayNumber) + " días, "
                       + "del " + AlertText.Date(v.Start) + " al " + AlertText.Date(v.End)))
            .ToList();

        // No qualifying requests yields null, so no alert is raised.
        return items.Count == 0
            ? null
            : new DashboardAlert(
                Name,
                AlertSeverity.Warning,
                $"{AlertText.Count(items.Count, "solicitud de vacaciones lleva", "solicitudes de vacaciones llevan")} más de {PendingThresholdDays} días sin aprobar",
                AlertText.Names(items),
                items);
    }
}
