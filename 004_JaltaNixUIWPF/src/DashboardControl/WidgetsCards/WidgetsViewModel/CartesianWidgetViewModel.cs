/*
 * Turns lists of labelled numbers into LiveCharts series and axes for a bar-chart widget, storing
 * them in observable properties so a bound chart view refreshes when they change. Both public
 * helpers, ShowHorizontalBars and ShowHorizontalCounts, go through one private ShowHorizontalBars
 * overload that builds a row series. ShowCountColumns builds a column series instead. Each path
 * calls ApplyTheme first, then replaces Series and both axis arrays.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;
using LiveChartsCore;
using LiveChartsCore.Measure;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public abstract partial class CartesianWidgetViewModel : TitledWidget
{
    /// <summary>
    /// The CommunityToolkit generator turns each marked field into a public property that raises
    /// change notification, which is how the view learns of new series or axes.
    /// </summary>
    [ObservableProperty]
    private ISeries[] series = [];

    [ObservableProperty]
    private Axis[] xAxes = [new Axis()];

    [ObservableProperty]
    private Axis[] yAxes = [new Axis()];

    [ObservableProperty]
    private LegendPosition legendPosition = LegendPosition.Hidden;

    /// <summary>
    /// These three paints stay unset until ApplyTheme runs.
    /// </summary>
    [ObservableProperty]
    private SolidColorPaint legendTextPaint;    

    [ObservableProperty]
    private SolidColorPaint tooltipTextPaint;

    [ObservableProperty]
    private SolidColorPaint tooltipBackgroundPaint;

    protected CartesianWidgetViewModel(WidgetType type, string title, string accentColor)
        : base(WidgetSize.TwoByThree, type, title, accentColor)
    {
    }

    /// <summary>
    /// Called at the start of each Show method, so legend and tooltip colours come from ChartTheme
    /// whenever data is shown.
    /// </summary>
    protected void ApplyTheme()
    {
        LegendTextPaint = ChartTheme.LabelPaint();
        TooltipTextPaint = ChartTheme.ForegroundPaint();
        TooltipBackgroundPaint = ChartTheme.BackgroundPaint();
    }

    protected void ShowHorizontalBars(IReadOnlyList<(string Label, double Value)> items, SKColor color) =>
        ShowHorizontalBars(items, color, wholeNumbers: false);

    protected void ShowHorizontalCounts(IReadOnlyList<(string Label, int Value)> items, SKColor color) =>
        ShowHorizontalBars(items.Select(i => (i.Label, (double)i.Value)).ToList(), color, wholeNumbers: true);

    private void ShowHorizontalBars(IReadOnlyList<(string Label, double Value)> items, SKColor color, bool wholeNumbers)
    {
        // Reversing the list puts the first input item at the highest index. Values and labels are
        // both taken from this reversed list, so they stay paired.
        var orderedItems = items.Reverse().ToList();
        ApplyTheme();
        Series =
        [
            new RowSeries<double>
            {
                Values = orderedItems.Select(i => i.Value).ToArray(),
                Fill = ChartTheme.Fill(color),
                MaxBarWidth = 26,
                Rx = 3,
                Ry = 3,
                DataLabelsPaint = ChartTheme.LabelPaint(),
                DataLabelsSize = 11,
                DataLabelsPosition = DataLabelsPosition.Middle,
                DataLabelsFormatter = point => ChartTheme.Compact(point.Coordinate.PrimaryValue),
                XToolTipLabelFormatter = point => wholeNumbers
                    ? point.Coordinate.PrimaryValue.ToString("0", CultureInfo.InvariantCulture)
                    : ChartTheme.Money(point.Coordinate.PrimaryValue),
            }
        ];

        var valueAxis = ChartTheme.ValueAxis(wholeNumbers);
        // An empty list gives 0 here, so no limit is set and the axis keeps its default range.
        double max = orderedItems.Count == 0 ? 0 : orderedItems.Max(i => i.Value);
        // The 20% headroom turns a largest value of 50 into a limit of 60.
        if (max > 0) valueAxis.MaxLimit = max * 1.2;
        XAxes = [valueAxis];
        YAxes = [ChartTheme.CategoryAxis(orderedItems.Select(i => i.Label))];
    }

    protected void ShowCountColumns(IReadOnlyList<(string Label, int Value)> items, SKColor color, string seriesName)
    {
        ApplyTheme();
        Series =
        [
            new ColumnSeries<int>
            {
                Name = seriesName,
                Values = items.Select(i => i.Value).ToArray(),
                Fill = ChartTheme.Fill(color),
                MaxBarWidth = 44,
                Rx = 3,
                Ry = 3,
                DataLabelsPaint = ChartTheme.LabelPaint(),
                DataLabelsSize = 11,
                DataLabelsPosition = DataLabelsPosition.Left,
                DataLabelsFormatter = point => point.Coordinate.PrimaryValue == 0
                    ? string.Empty
                    : point.Coordinate.PrimaryValue.ToString("0", CultureInfo.InvariantCulture),
            }
        ];

        XAxes = [ChartTheme.CategoryAxis(items.Select(i => i.Label))];
        YAxes = [ChartTheme.ValueAxis(true)];
    }
}
