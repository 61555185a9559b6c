using System.Data;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

/// <summary>Las alertas del período, ya ordenadas por prioridad, y cuántas reglas fallaron al evaluarse.</summary>
public sealed record AlertResult(IReadOnlyList<DashboardAlert> Alerts, int FailedRules);

/// <summary>
/// Corre las reglas de alerta sobre el período seleccionado. Cada regla consulta sus propios datos:
/// no dependen de los catálogos del tablero ni entre sí, de modo que una regla que fallara no arrastra
/// a las demás.
/// </summary>
public static class AlertEngine
{
    /// <summary>
    /// Catalog order is the tiebreak for alerts of equal severity in the final list.
    /// </summary>
    public static IReadOnlyList<IAlertRule> Rules { get; } =
    [
        new OverduePayrollRule(),
        new PayrollVariationRule(),
        new AtypicalPaymentRule(),
        new MissingFromOpenPayrollRule(),
        new InactiveEmployeeLoanRule(),
        new PendingVacationRule(),
        new FrequentMedicalLeaveRule(),
        new ProbationEndingRule(),
        new IncompleteEmployeeDataRule(),
        new BelowMinimumWageRule(),
    ];

    public static async Task<AlertResult> EvaluateAsync(
        AlertContext context, DashboardModules modules, CancellationToken ct)
    {
        var alerts = new List<DashboardAlert>();
        var failed = 0;

        // Sólo las reglas cuyos datos están cargados: "Sin alertas" tiene que querer decir que se
        // revisó el área, nunca que el módulo está apagado y no se revisó nada.
        foreach (var rule in Rules.Where(r => (r.RequiredModules & modules) != 0))
        {
            try
            {
                var alert = await rule.EvaluateAsync(context, ct);
                if (alert is not null)
                {
                    alerts.Add(alert);
                }
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                throw;
            }
            catch (Exception ex)
            {
                // A failing rule is logged and counted, not rethrown, so the page can report how
                // many checks could not run while still showing the rest.
                System.Diagnostics.Debug.WriteLine($"[Dashboard] Error en la regla de alerta {rule.Name}: {ex}");
                failed++;
            }
        }

        // OrderByDescending is a stable sort, so alerts of equal severity keep the order of the
        // Rules catalog; this assumes Critical has a higher enum value than Warning.
        var ordered = alerts.OrderByDescending(a => a.Severity).ToList();
        return new AlertResult(ordered, failed);
    }

    /// <summary>Handoff a Reportes: cada alerta por fila, con el asunto y el detalle que la produjeron.</summary>
    public static DataTable ToDetailTable(IEnumerable<DashboardAlert> alerts)
    {
        var t = new DataTable("Alertas");
        t.Columns.Add("Alerta", typeof(string));
        t.Columns.Add("Prioridad", typeof(string));
        t.Columns.Add("Asunto", typeof(string));
        t.Columns.Add("Detalle", typeof(string));

        foreach (var alert in alerts)
        {
            foreach (var item in alert.Items)
            {
                // One row per item, so an alert with no items adds no rows. Any severity other
                // than Critical is printed as "Media".
                t.Rows.Add(alert.Rule,
                    alert.Severity == AlertSeverity.Critical ? "Alta" : "Media",
                    item.Subject, item.Detail);
            }
        }

        return t;
    }
}
