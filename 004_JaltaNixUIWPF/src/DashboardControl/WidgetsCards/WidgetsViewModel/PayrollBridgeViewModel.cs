/*
 * Builds a waterfall chart of staff cost moving from the previous period to the current one.
 * LoadCoreAsync runs the bridge query and hands its result to ShowBridge. ShowBridge fills four
 * stacked column series, the category and value axes and the subtitle, then reports whether there
 * is anything to draw. The detail table comes from a separate query.
 */
using System.Linq;
using LiveChartsCore;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Puente de variación del costo de personal entre los dos períodos.</summary>
public sealed class PayrollBridgeViewModel : CartesianWidgetViewModel
{
    public PayrollBridgeViewModel() : base(WidgetType.PuenteCosto, "PUENTE DE VARIACIÓN", "#3B82F6") { }

    public override ModuleLink Module => ModuleLink.Payrolls;

    protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
    {
        var bridge = await RunQueryAsync(() => PayrollDashboardQueries.GetCostBridgeAsync(filter, ct), ct);
        return ShowBridge(bridge, filter);
    }

    /// <summary>Dibuja el puente de variación.</summary>
    internal bool ShowBridge(PayrollCostBridge bridge, DashboardFilter filter)
    {
        // Steps that round to zero at two decimals are dropped, so they get neither a category nor
        // a bar. Labels, descriptions and the four arrays below share one index: 0 is the previous
        // total, 1 to steps.Count are the steps, and the last slot is the current total.
        var steps = bridge.Steps.Where(s => Math.Round(s.Amount, 2) != 0).ToList();
        var labels = new List<string> { "Anterior" };
        labels.AddRange(steps.Select(s => s.Label));
        labels.Add("Actual");
        // The first tooltip text reuses the comparison label with its "vs. " prefix removed.
        var descriptions = new List<string> { "Costo " + filter.ComparisonLabel.Replace("vs. ", string.Empty) };
        descriptions.AddRange(steps.Select(s => s.Description));
        descriptions.Add("Costo del período");

        var n = labels.Count;
        // La base es invisible; encima va cada barra (rojo = sube, verde = baja), y el total en azul.
        var bases = new double?[n];
        var red = new double?[n];
        var green = new double?[n];
        var blue = new double?[n];

        blue[0] = (double)bridge.Previous;
        var running = (double)bridge.Previous;

        // Each step floats on an invisible base set at the lower of the running totals before and
        // after it. Example: previous 100, steps +20 and −5. Slot 1 gets base 100 with 20 in
        // green, and slot 2 gets base 115 with 5 in red. Slots 0 and last have no base, so their
        // blue bars rise from zero.
        for (var i = 0; i < steps.Count; i++)
        {
            var amount = (double)steps[i].Amount;
            var next = running + amount;
            bases[i + 1] = Math.Min(running, next);
            if (amount > 0) green[i + 1] = amount; else red[i + 1] = -amount;
            running = next;
        }
        // The last bar takes the reported current total, not the running sum.
        blue[^1] = (double)bridge.Current;

        ApplyTheme();

        Series =
        [
            new StackedColumnSeries<double?>
            {
                // This base series comes first, so it sits under every coloured bar. With no fill,
                // stroke or hover, it only lifts those bars.
                Values = bases, Fill = null, Stroke = null, IsHoverable = false, MaxBarWidth = 34
            },
            new StackedColumnSeries<double?>
            {
                Name = "Costo",
                Values = blue,
                Fill = ChartTheme.Fill(ChartTheme.Blue),
                MaxBarWidth = 34,
                DataLabelsPaint = ChartTheme.LabelPaint(),
                DataLabelsSize = 11,
                DataLabelsPosition = DataLabelsPosition.Right,
                DataLabelsFormatter = point => ChartTheme.Compact(point.Coordinate.PrimaryValue),
                YToolTipLabelFormatter = point => Tip(point.Index, point.Coordinate.PrimaryValue, string.Empty)
            },
            new StackedColumnSeries<double?>
            {
                Name = "Sube",
                Values = green,
                Fill = ChartTheme.Fill(ChartTheme.Red),
                MaxBarWidth = 34,
                DataLabelsPaint = ChartTheme.LabelPaint(),
                DataLabelsSize = 11,
                DataLabelsPosition = DataLabelsPosition.Right,
                DataLabelsFormatter = point => "+" + ChartTheme.Compact(point.Coordinate.PrimaryValue),
                YToolTipLabelFormatter = point => Tip(point.Index, point.Coordinate.PrimaryValue, "+")
            },
            new StackedColumnSeries<double?>
            {
                Name = "Baja",
                Values = red,
                Fill = ChartTheme.Fill(ChartTheme.Green),
                MaxBarWidth = 34,
                DataLabelsPaint = ChartTheme.LabelPaint(),
                DataLabelsSize = 11,
                DataLabelsPosition = DataLabelsPosition.Right,
                DataLabelsFormatter = point => "−" + ChartTheme.Compact(point.Coordinate.PrimaryValue),
                YToolTipLabelFormatter = point => Tip(point.Index, point.Coordinate.PrimaryValue, "−")
            }
        ];

        // Si la variación es pequeña frente al costo (menos del 30 %), el eje no arranca en cero: el mínimo
        // queda un 60 % del rango por debajo del menor acumulado, y el tope deja un 30 % de aire sobre el
        // mayor (tomando al menos el 2 % del costo).
        var all = new List<double> { (double)bridge.Previous, (double)bridge.Current };
        var acc = (double)bridge.Previous;
        foreach (var step in steps)
            all.Add(acc += (double)step.Amount);
        // Continuing the example, the totals 100, 115, 120 and 115 give min 100, max 120 and range
        // 20. Because 20 is under 36, the axis starts at 88 and tops out at 120 + 20 × 0.3 = 126.
        var max = all.Max();
        var min = all.Min();
        var range = max - min;
        var valueAxis = ChartTheme.ValueAxis();
        if (min > 0 && range > 0 && range < max * 0.3)
            valueAxis.MinLimit = Math.Max(0, min - range * 0.6);
        // Solo si hay costo positivo; si no, el tope queda automático.
        if (max > 0)
            valueAxis.MaxLimit = max + Math.Max(range, max * 0.02) * 0.3;

        // Labels tilt −30 once there are more than six categories.
        XAxes = [ChartTheme.CategoryAxis(labels, labels.Count > 6 ? -30 : 0)];
        YAxes = [valueAxis];

        var change = bridge.Current - bridge.Previous;
        // Previous 100 and current 115 give "+15 %". When the previous cost is not positive, the
        // signed compact amount is shown instead.
        var pct = bridge.Previous > 0
            ? (change / bridge.Previous * 100).ToString("+0.#;-0.#;0", System.Globalization.CultureInfo.InvariantCulture) + " %"
            : (change >= 0 ? "+" : "−") + ChartTheme.Compact(Math.Abs(change));
        Subtitle = bridge.HasPrevious
            ? $"{pct} {filter.ComparisonLabel} · {Plural(bridge.Entries, "entrada", "entradas")} · {Plural(bridge.Exits, "salida", "salidas")}"
            : "No hay nómina en el período anterior para comparar";
        // Returns false only when both totals are zero.
        return bridge.Previous != 0 || bridge.Current != 0;

        // The tooltip looks up the description at the bar's index, so descriptions must stay
        // aligned with the series values.
        string Tip(int index, double value, string sign) =>
            descriptions[index] + ": " + sign + ChartTheme.Money(value);
    }

    public override Task<System.Data.DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct) =>
        PayrollDashboardQueries.GetCostBridgeDetailAsync(filter, ct);

    private static string Plural(int count, string singular, string plural) =>
        $"{count} {(count == 1 ? singular : plural)}";
}
