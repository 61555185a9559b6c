/*
 * Builds the alerts card by evaluating the alert rules for the current filter, limited to the
 * modules the user may see. The card shows the number of alerts as its headline, a subtitle and
 * one list row per alert. LoadCoreAsync runs the evaluation through the base RunQueryAsync.
 * GetDetailAsync calls EvaluateAsync again on its own, so the detail table is recomputed rather
 * than taken from the card. Both paths read the user and company from SharedData.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Alerts;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Alertas operativas.</summary>
public sealed class AlertsViewModel : ListWidgetViewModel
{
    public AlertsViewModel() : base(WidgetType.Alertas, "REQUIERE ATENCIÓN", "#EF4444") { }

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var result = await RunQueryAsync(() => EvaluateAsync(filter, ct), ct);
        var alerts = result.Alerts;

        Headline = alerts.Count.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        HeadlineCaption = alerts.Count == 1 ? "alerta" : "alertas";
        // A failed rule takes precedence over the all-clear text. For example, 2 failed rules give
        // "2 reglas no se pudieron revisar" even when there are no alerts. Zero alerts with zero
        // failures gives the all-clear text, and any other case leaves the subtitle null.
        Subtitle = result.FailedRules > 0
            ? $"{result.FailedRules} {(result.FailedRules == 1 ? "regla no se pudo revisar" : "reglas no se pudieron revisar")}"
            : alerts.Count == 0 ? "Todo en orden: no hay nada pendiente" : null;

        // CountText appears only for alerts with more than one item: 3 items show "3", while 1
        // item shows nothing. Every row is marked urgent.
        Rows = [.. alerts.Select(a => new ListRow(
            a.Title, a.Detail,
            CountText: a.Items.Count > 1
                ? a.Items.Count.ToString(global::System.Globalization.CultureInfo.InvariantCulture)
                : null,
            Tag: a.Severity == AlertSeverity.Critical ? "prioridad alta" : null,
            Urgent: true))];

        // Returns true even with zero alerts, so an empty result still counts as a loaded card.
        return true;
    }

    /// <summary>"De las alertas abiertas": una fila por caso, con su motivo.</summary>
    public override async Task<System.Data.DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
    {
        var result = await EvaluateAsync(filter, ct);
        return AlertEngine.ToDetailTable(result.Alerts);
    }

    /// <summary>
    /// El conjunto de alertas depende de los módulos que el usuario tiene permitidos.
    /// </summary>
    private static async Task<AlertResult> EvaluateAsync(DashboardFilter filter, CancellationToken ct)
    {
        var modules = await DashboardAccess.GetVisibleModulesAsync(SharedData.UsuaItem, SharedData.CiaCodigo, ct);

        // Today's date is taken from the local clock at evaluation time, so the card and the
        // detail table each use the date of their own call.
        return await AlertEngine.EvaluateAsync(new AlertContext(filter, DateOnly.FromDateTime(DateTime.Today)), modules, ct);
    }
}
