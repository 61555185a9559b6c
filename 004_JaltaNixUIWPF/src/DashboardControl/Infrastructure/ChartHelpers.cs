/*
 * Turns dashboard query counts into chart series and supplies the colors, paints, axes and number
 * formats the charts draw with. ChartSeries.Fill rebuilds a panel's series collection from a query
 * result. ChartTheme reads brushes from the running WPF application's resources, falling back to
 * fixed colors, and builds a new paint on each call. Because of that, a theme change reaches only
 * paints created afterwards. The value axis labels its ticks through Compact.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using LiveChartsCore;
using LiveChartsCore.Painting;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Painting;
using SkiaSharp;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.DashBoard;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure
{
    /// <summary>
    /// Vuelca los conteos de un query sobre las series existentes del panel.
    /// </summary>
    internal static class ChartSeries
    {
        public static void Fill(ObservableCollection<SeriesData> target, string displayName,
            IEnumerable<CategoryCount> items)
        {
            // Clearing first leaves the target holding exactly one series, so repeated calls
            // replace the data instead of stacking series.
            target.Clear();
            target.Add(new SeriesData
            {
                DisplayName = displayName,
                Items = new ObservableCollection<SeriesItems>(
                    items.Select(i => new SeriesItems { Category = i.Category, Number = i.Count })),
            });
        }
    }

    /// <summary>
    /// Presentación de los gráficos: paleta y pinturas derivadas del tema WPF.
    /// </summary>
    internal static class ChartTheme
    {
        /// <summary>
        /// Shared by the category and value axes so both draw labels at the same size.
        /// </summary>
        private const double AxisTextSize = 11;

        public static readonly SKColor Blue = SKColor.Parse("#3B82F6");
        public static readonly SKColor Green = SKColor.Parse("#10B981");
        public static readonly SKColor Amber = SKColor.Parse("#F59E0B");
        public static readonly SKColor Violet = SKColor.Parse("#8B5CF6");
        public static readonly SKColor Red = SKColor.Parse("#EF4444");
        public static readonly SKColor Cyan = SKColor.Parse("#06B6D4");
        public static readonly SKColor Slate = SKColor.Parse("#64748B");
        public static readonly SKColor Pink = SKColor.Parse("#EC4899");

        /// <summary>
        /// Seven entries in this order, with Cyan before Red; Pink is defined but not part of the
        /// palette.
        /// </summary>
        public static readonly SKColor[] Palette =
            { Blue, Green, Amber, Violet, Cyan, Red, Slate };

        public static SolidColorPaint Fill(SKColor color) => new SolidColorPaint(color);

        public static SolidColorPaint ForegroundPaint()
            => new SolidColorPaint(ResourceColor("AppForegroundBrush", SKColors.Black));

        public static SolidColorPaint LabelPaint()
            => new SolidColorPaint(ResourceColor("AppSecondaryForegroundBrush", SKColors.Gray));

        /// <summary>
        /// Stroke width 1 keeps the value axis grid lines thin.
        /// </summary>
        public static SolidColorPaint SeparatorPaint()
            => new SolidColorPaint(ResourceColor("AppBorderBrush", SKColors.LightGray))
            {
                StrokeThickness = 1,
            };

        public static SolidColorPaint BackgroundPaint()
            => new SolidColorPaint(ResourceColor("AppSurfaceBrush", SKColors.White));

        /// <summary>Eje categórico (etiquetas de texto) para columnas.</summary>
        public static Axis CategoryAxis(IEnumerable<string> labels, double rotation = 0) => new Axis
        {
            Labels = labels.ToList(),
            LabelsRotation = rotation,
            LabelsPaint = LabelPaint(),
            TextSize = AxisTextSize,
            SeparatorsPaint = null,
            MinStep = 1,
            ForceStepToMin = true,
        };

        /// <summary>Eje de valores; los conteos nunca son negativos.</summary>
        public static Axis ValueAxis(bool wholeNumbers = false) => new Axis
        {
            MinLimit = 0,
            MinStep = wholeNumbers ? 1 : 0,
            Labeler = value => Compact(value),
            LabelsPaint = LabelPaint(),
            TextSize = AxisTextSize,
            SeparatorsPaint = SeparatorPaint(),
        };

        /// <summary>
        /// Uses the absolute value so negatives pick the same unit. For example, 2,500,000 gives
        /// "2.5 M", 12,345 gives "12.3 K", -15,000 gives "-15 K" and 9,999 gives "9,999". Invariant
        /// culture keeps the period and comma the same on every machine.
        /// </summary>
        public static string Compact(double value)
        {
            double abs = Math.Abs(value);
            if (abs >= 1_000_000)
                return (value / 1_000_000).ToString("0.##", CultureInfo.InvariantCulture) + " M";
            if (abs >= 10_000)
                return (value / 1_000).ToString("0.#", CultureInfo.InvariantCulture) + " K";

            return value.ToString("#,0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value goes through double, so very long decimals can lose digits in the label.
        /// </summary>
        public static string Compact(decimal value) => Compact((double)value);

        /// <summary>
        /// Always two decimals with comma grouping, so 1234.5 gives "1,234.50".
        /// </summary>
        public static string Money(decimal value) => value.ToString("#,0.00", CultureInfo.InvariantCulture);

        public static string Money(double value) => value.ToString("#,0.00", CultureInfo.InvariantCulture);

        private static SKColor ResourceColor(string key, SKColor fallback)
        {
            // Application.Current is null outside a running WPF app, and a missing key or a
            // non-solid brush such as a gradient also falls through to the fallback color. The
            // channels are copied with alpha kept.
            if (System.Windows.Application.Current?.TryFindResource(key) is System.Windows.Media.SolidColorBrush brush)
                return new SKColor(brush.Color.R, brush.Color.G, brush.Color.B, brush.Color.A);

            return fallback;
        }
    }
}
