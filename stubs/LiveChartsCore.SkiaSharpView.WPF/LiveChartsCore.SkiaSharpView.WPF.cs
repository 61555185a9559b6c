// BUILD STAND-IN for the LiveChartsCore.SkiaSharpView.WPF package, which NuGet does not serve here; on Windows 004
// uses the real package. The chart model (ISeries, Axis, SolidColorPaint, LegendPosition) is the real, served
// LiveChartsCore.SkiaSharpView; only the WPF controls are stood in, with the properties 004's dashboard view models
// feed them (Series, XAxes, YAxes, LegendPosition and the legend/tooltip paints). They draw plainly: the chart's
// series names, one a line.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveChartsCore.Kernel.Sketches;
using LiveChartsCore.Measure;
using LiveChartsCore.Painting;

namespace LiveChartsCore.SkiaSharpView.WPF;

public abstract class Chart : Control
{
    public static readonly DependencyProperty SeriesProperty = Register<IEnumerable<ISeries>>(nameof(Series), typeof(Chart));
    public static readonly DependencyProperty LegendPositionProperty = Register<LegendPosition>(nameof(LegendPosition), typeof(Chart));
    public static readonly DependencyProperty LegendTextPaintProperty = Register<Paint>(nameof(LegendTextPaint), typeof(Chart));
    public static readonly DependencyProperty TooltipTextPaintProperty = Register<Paint>(nameof(TooltipTextPaint), typeof(Chart));
    public static readonly DependencyProperty TooltipBackgroundPaintProperty = Register<Paint>(nameof(TooltipBackgroundPaint), typeof(Chart));

    public IEnumerable<ISeries>? Series { get => (IEnumerable<ISeries>?)GetValue(SeriesProperty); set => SetValue(SeriesProperty, value); }
    public LegendPosition LegendPosition { get => (LegendPosition)GetValue(LegendPositionProperty); set => SetValue(LegendPositionProperty, value); }
    public Paint? LegendTextPaint { get => (Paint?)GetValue(LegendTextPaintProperty); set => SetValue(LegendTextPaintProperty, value); }
    public Paint? TooltipTextPaint { get => (Paint?)GetValue(TooltipTextPaintProperty); set => SetValue(TooltipTextPaintProperty, value); }
    public Paint? TooltipBackgroundPaint { get => (Paint?)GetValue(TooltipBackgroundPaintProperty); set => SetValue(TooltipBackgroundPaintProperty, value); }

    protected static DependencyProperty Register<T>(string name, Type owner) => DependencyProperty.Register(name, typeof(T), owner,
        new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.AffectsRender));

    protected override void OnRender(DrawingContext dc)
    {
        double y = 0;
        foreach (var series in Series ?? [])
        {
            var text = new FormattedText(series.Name ?? "", CultureInfo.CurrentCulture, FlowDirection, new Typeface("Segoe UI"), 12,
                Foreground ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            dc.DrawText(text, new Point(4, y));
            y += text.Height;
        }
    }
}

public class CartesianChart : Chart
{
    public static readonly DependencyProperty XAxesProperty = Register<IEnumerable<ICartesianAxis>>(nameof(XAxes), typeof(CartesianChart));
    public static readonly DependencyProperty YAxesProperty = Register<IEnumerable<ICartesianAxis>>(nameof(YAxes), typeof(CartesianChart));

    public IEnumerable<ICartesianAxis>? XAxes { get => (IEnumerable<ICartesianAxis>?)GetValue(XAxesProperty); set => SetValue(XAxesProperty, value); }
    public IEnumerable<ICartesianAxis>? YAxes { get => (IEnumerable<ICartesianAxis>?)GetValue(YAxesProperty); set => SetValue(YAxesProperty, value); }
}

public class PieChart : Chart
{
}
