using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;
using LiveChartsCore;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public abstract partial class PieWidgetViewModel : TitledWidget
{
    [ObservableProperty]
    private SolidColorPaint legendTextPaint;

    [ObservableProperty]
    private SolidColorPaint tooltipTextPaint;

    [ObservableProperty]
    private SolidColorPaint tooltipBackgroundPaint;

    [ObservableProperty]
    private ISeries[] series = [];

    protected PieWidgetViewModel(WidgetType type, string title, string accentColor)
        : base(WidgetSize.TwoByTwo, type, title, accentColor) { }

    /// <summary>Builds one doughnut slice per positive item, in palette order.</summary>
    /// <param name="items">Pairs of slice name and value.</param>
    protected void ShowSlices(IReadOnlyList<(string Name, double Value)> items)
    {
        // Paints are refreshed on every call so the chart follows the current theme.
        LegendTextPaint = ChartTheme.LabelPaint();
        TooltipTextPaint = ChartTheme.ForegroundPaint();
        TooltipBackgroundPaint = ChartTheme.BackgroundPaint();

        // Zero and negative values are dropped before the total is taken, so no slice has zero
        // width and the total is positive whenever any slice exists; an empty or all-zero list
        // leaves Series empty.
        var positive = items.Where(i => i.Value > 0).ToList();
        var total = positive.Sum(i => i.Value);

        Series = positive.Select((item, index) => (ISeries)new PieSeries<double>
        {
            Name = item.Name,
            Values = [item.Value],
            Fill = ChartTheme.Fill(ChartTheme.Palette[index % ChartTheme.Palette.Length]),
            InnerRadius = 38,
            ToolTipLabelFormatter = point => ChartTheme.Money(point.Coordinate.PrimaryValue) + " (" + (point.Coordinate.PrimaryValue / total * 100).ToString("0.#", CultureInfo.InvariantCulture) + " %)",
        }).ToArray();
    }
}

/// <summary>One row of a list-type widget: a title, a subtitle and an optional flagged value.</summary>
/// <param name="Primary">The row title.</param>
/// <param name="Secondary">The row subtitle.</param>
/// <param name="Value">The flagged value shown on the right.</param>
/// <param name="ValueCaption">The caption under the value.</param>
/// <param name="IsWarning">True to paint the value as a warning.</param>
public sealed record ListRow(string Primary, string Secondary, string? Value = null, string? ValueCaption = null, bool IsWarning = false, string? CountText = null, string? Tag = null, bool Urgent = false, bool Accent = false);
