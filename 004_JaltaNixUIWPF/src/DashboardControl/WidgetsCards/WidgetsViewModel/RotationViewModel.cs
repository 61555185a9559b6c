/*
 * Loads twelve months of hires and exits and plots them as green and red column series over month
 * labels tilted -45 degrees. The subtitle gives the period rate and totals. The theme is applied
 * before the series and axes are set. The method always returns true, so an all-zero period still
 * shows as loaded.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Monthly hires against exits.</summary>
public sealed class RotationViewModel : CartesianWidgetViewModel
{
    private const int Months = 12;

    public RotationViewModel() : base(WidgetType.Rotacion, "ROTACIÓN", "#8B5CF6") { }

    public override ModuleLink Module => ModuleLink.Employees;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        // Both series and the axis labels are projected from the same Months list, so bar i of
        // each series and label i refer to the same month.
        var rotation = await RunQueryAsync(() => HrDashboardQueries.GetRotationAsync(filter, Months, ct), ct);

        ApplyTheme();
        LegendPosition = LegendPosition.Bottom;

        Series =
        [
            new ColumnSeries<int>
            {
                Name = "Altas",
                Values = rotation.Months.Select(m => m.Hires).ToArray(),
                Fill = ChartTheme.Fill(ChartTheme.Green),
                MaxBarWidth = 14,
                Rx = 2,
                Ry = 2,
            },
            new ColumnSeries<int>
            {
                Name = "Bajas",
                Values = rotation.Months.Select(m => m.Exits).ToArray(),
                Fill = ChartTheme.Fill(ChartTheme.Red),
                MaxBarWidth = 14,
                Rx = 2,
                Ry = 2,
            },
        ];

        XAxes = [ChartTheme.CategoryAxis(rotation.Months.Select(m => m.Label), rotation: -45)];
        YAxes = [ChartTheme.ValueAxis()];

        // The rate uses invariant culture with at most one decimal, so 12.34 prints as "12.3" and
        // 5 prints as "5".
        Subtitle = $"Rotación del período: {rotation.Rate.ToString("0.#", CultureInfo.InvariantCulture)} % · {rotation.PeriodHires} altas · {rotation.PeriodExits} bajas";
        return true;
    }

    /// <summary>
    /// The detail query receives only the filter, not the twelve-month window used for the chart.
    /// </summary>
    public override Task<System.Data.DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        HrDashboardQueries.GetRotationDetailAsync(filter, ct);
}
