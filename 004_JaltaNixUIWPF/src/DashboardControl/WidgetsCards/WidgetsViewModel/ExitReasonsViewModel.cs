/*
 * Loads twelve months of exit data through the base query runner and draws the count per exit
 * reason as amber horizontal bars. It also writes a subtitle with the total exits and the
 * under-one-year and under-90-day counters. It reports data only when at least one exit exists.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Exit reasons distribution with the early-exit counters printed below.</summary>
public sealed class ExitReasonsViewModel : CartesianWidgetViewModel
{
    private const int Months = 12;

    public ExitReasonsViewModel() : base(WidgetType.SalidasRazon, "SALIDAS POR RAZÓN", "#8B5CF6") { }

    public override ModuleLink Module => ModuleLink.Settlements;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var data = await RunQueryAsync(() => HrDashboardQueries.GetExitQualityAsync(filter, Months, ct), ct);

        ShowHorizontalCounts(
            data.ByReason.Select(r => (r.Category, r.Count)).ToList(),
            ChartTheme.Amber);

        // With zero exits the subtitle states the empty window instead of printing zero counters.
        Subtitle = data.Exits == 0
            ? $"Sin salidas en los últimos {Months} meses"
            : $"{data.Exits} salidas en {Months} meses · {data.EarlyExits} con menos de 1 año · {data.VeryEarlyExits} con menos de 90 días";
        return data.Exits > 0;
    }

    /// <summary>
    /// The detail table uses the same twelve-month window as the chart.
    /// </summary>
    public override Task<System.Data.DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        HrDashboardQueries.GetExitDetailAsync(filter, Months, ct);
}
