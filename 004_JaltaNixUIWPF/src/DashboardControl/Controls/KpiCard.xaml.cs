using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.Controls
{
    /// <summary>
    /// Tarjeta KPI del dashboard:
    /// título + valor + ajuste al período previo (⚡ sparkline embebido).
    /// El ajuste Δ% semaforiza con el color neutro del sistema (verde = favorable /
    /// coral = desfavorable), no con los colores de marca.
    /// </summary>
    public partial class KpiCard : UserControl
    {
        public KpiCard() { InitializeComponent(); }

        // ── Propiedades de dependencia ──
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string ValueText
        {
            get => (string)GetValue(ValueTextProperty);
            set => SetValue(ValueTextProperty, value);
        }

        /// <summary>
        /// Texto del tooltip del valor (precisión exacta al detalle —
        /// la tarjeta muestra magnitudes compactas: $1,2 M en lugar de $1.234.567).
        /// `null` no muestra tooltip.
        /// </summary>
        public string ValueToolTip
        {
            get => (string)GetValue(ValueToolTipProperty);
            set => SetValue(ValueToolTipProperty, value);
        }

        public string Footnote
        {
            get => (string)GetValue(FootnoteProperty);
            set => SetValue(FootnoteProperty, value);
        }

        public double Current
        {
            get => (double)GetValue(CurrentProperty);
            set => SetValue(CurrentProperty, value);
        }

        public double? Previous
        {
            get => (double?)GetValue(PreviousProperty);
            set => SetValue(PreviousProperty, value);
        }

        public bool HigherIsBetter
        {
            get => (bool)GetValue(HigherIsBetterProperty);
            set => SetValue(HigherIsBetterProperty, value);
        }

        public string ComparisonLabel
        {
            get => (string)GetValue(ComparisonLabelProperty);
            set => SetValue(ComparisonLabelProperty, value);
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(KpiCard));

        public static readonly DependencyProperty ValueTextProperty =
            DependencyProperty.Register(nameof(ValueText), typeof(string), typeof(KpiCard));

        public static readonly DependencyProperty ValueToolTipProperty =
            DependencyProperty.Register(nameof(ValueToolTip), typeof(string), typeof(KpiCard));

        public static readonly DependencyProperty FootnoteProperty =
            DependencyProperty.Register(nameof(Footnote), typeof(string), typeof(KpiCard));

        public static readonly DependencyProperty CurrentProperty =
            DependencyProperty.Register(nameof(Current), typeof(double), typeof(KpiCard),
                new PropertyMetadata(0d, OnDeltaChanged));

        public static readonly DependencyProperty PreviousProperty =
            DependencyProperty.Register(nameof(Previous), typeof(double?), typeof(KpiCard),
                new PropertyMetadata(null, OnDeltaChanged));

        public static readonly DependencyProperty HigherIsBetterProperty =
            DependencyProperty.Register(nameof(HigherIsBetter), typeof(bool), typeof(KpiCard),
                new PropertyMetadata(true, OnDeltaChanged));

        public static readonly DependencyProperty ComparisonLabelProperty =
            DependencyProperty.Register(nameof(ComparisonLabel), typeof(string), typeof(KpiCard));

        /// <summary>
        /// ⚡ Puntos del sparkline, normalizados al rango de la propia serie.
        /// `null` o con menos de dos puntos oculta el sparkline.
        /// </summary>
        public IReadOnlyList<double>? Trend
        {
            get => (IReadOnlyList<double>?)GetValue(TrendProperty);
            set => SetValue(TrendProperty, value);
        }

        /// <summary>
        /// 🎯 Meta fija de la tarjeta (tope o mínimo esperado según
        /// <see cref="TargetIsMaximum"/>). `null` o ≤ 0 oculta la etiqueta.
        /// </summary>
        public double? Target
        {
            get => (double?)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        /// <summary>
        /// Semáforo de la meta: `true` = es un tope que
        /// hay que respetar (se cumple mientras <see cref="Current"/> ≤
        /// meta), `false` (predeterminado) = es un mínimo esperado (se cumple mientras
        /// Current ≥ meta).
        /// </summary>
        public bool TargetIsMaximum
        {
            get => (bool)GetValue(TargetIsMaximumProperty);
            set => SetValue(TargetIsMaximumProperty, value);
        }

        public static readonly DependencyProperty TrendProperty =
            DependencyProperty.Register(nameof(Trend), typeof(IReadOnlyList<double>), typeof(KpiCard),
                new PropertyMetadata(null, OnTrendChanged));

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(nameof(Target), typeof(double?), typeof(KpiCard),
                new PropertyMetadata(null, OnTargetChanged));

        public static readonly DependencyProperty TargetIsMaximumProperty =
            DependencyProperty.Register(nameof(TargetIsMaximum), typeof(bool), typeof(KpiCard),
                new PropertyMetadata(false, OnTargetChanged));

        private static void OnDeltaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            KpiCard card = (KpiCard)d;
            card.UpdateDelta();
            // Current also drives the target percentage and its pass/fail test, so only a Current
            // change refreshes the target line. Previous and HigherIsBetter never affect it.
            if (e.Property == CurrentProperty) card.UpdateTarget();
        }

        private static void OnTargetChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e) => ((KpiCard)d).UpdateTarget();

        /// <summary>Refresca la línea 🎯 de la meta (semáforo según el sentido).</summary>
        private void UpdateTarget()
        {
            // A null, zero or negative target hides the line. This also keeps the percentage below
            // from dividing by zero.
            if (Target is not { } target || target <= 0)
            {
                TargetText.Visibility = Visibility.Collapsed;
                return;
            }
            // Equality counts as met in both directions: a cap is met at or below the target, a
            // minimum at or above it.
            bool hit = TargetIsMaximum ? Current <= target : Current >= target;
            // Share of the target reached. For example, Current 90 and target 120 give 75, shown
            // as "75 %" with no decimals.
            double pct = Current / target * 100d;
            TargetText.Text = $"{(hit ? "✓" : "✗")} Meta {ChartTheme.Compact(target)} · " +
                              $"{pct.ToString("0", CultureInfo.InvariantCulture)} %";
            TargetText.ToolTip = (TargetIsMaximum ? "Tope: " : "Mínimo esperado: ")
                                 + target.ToString("#,0.##", CultureInfo.InvariantCulture)
                                 + (hit ? " (se cumple)"
                                          : TargetIsMaximum ? " (se pasó)" : " (no se alcanza)");
            // A resource reference, not a fixed brush, so a theme change recolours the text.
            TargetText.SetResourceReference(TextBlock.ForegroundProperty,
                hit ? "AppSuccessBrush" : "AppErrorBrush");
            TargetText.Visibility = Visibility.Visible;
        }

        private static void OnTrendChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
            => ((KpiCard)d).UpdateSparkline();

        private void SparklineHost_SizeChanged(object sender, SizeChangedEventArgs e)
            => UpdateSparkline();

        /// <summary>Refresca el texto ⚡ Δ% y su semáforo de color.</summary>
        private void UpdateDelta()
        {
            // Without a previous value there is nothing to compare, so the whole delta panel
            // hides, tooltip included.
            if (Previous is not { } previous)
            {
                DeltaPanel.Visibility = Visibility.Collapsed;
                return;
            }

            double delta = Current - previous;
            // The percentage is relative to the size of the previous value: 80 to 100 gives 25 %,
            // and -50 to -40 gives 20 %. With a previous value of 0 no percentage exists, so the
            // raw difference is shown without a % sign: 0 to 3.5 shows "3.5".
            string pctText = previous != 0
                ? (Math.Abs(delta) / Math.Abs(previous) * 100).ToString("0.#", CultureInfo.InvariantCulture) + " %"
                : Math.Abs(delta).ToString("0.##", CultureInfo.InvariantCulture);

            string brushKey;
            // Only an exact zero difference gets the neutral colour and no arrow. Any tiny
            // difference still shows an arrow.
            if (delta == 0)
            {
                DeltaText.Text = "= sin cambio";
                brushKey = "AppSecondaryForegroundBrush";
            }
            else
            {
                DeltaText.Text = (delta > 0 ? "▲ " : "▼ ") + pctText;
                // Semáforo neutro del sistema; el sentido (higherIsBetter) lo
                // declara el widget: gastos suben = desfavorable (coral).
                bool favorable = (delta > 0) == HigherIsBetter;
                brushKey = favorable ? "AppSuccessBrush" : "AppErrorBrush";
            }
            DeltaText.SetResourceReference(TextBlock.ForegroundProperty, brushKey);
            DeltaPanel.ToolTip = "Período anterior: " + previous.ToString("#,0.##", CultureInfo.InvariantCulture);

            DeltaPanel.Visibility = Visibility.Visible;
        }

        /// <summary>Refresca el sparkline embebido en la esquina inferior derecha.</summary>
        private void UpdateSparkline()
        {
            // Fewer than two points cannot form a line.
            if (Trend is not { Count: >= 2 } trend)
            {
                SparklineHost.Visibility = Visibility.Collapsed;
                return;
            }
            SparklineHost.Visibility = Visibility.Visible;

            double width = SparklineHost.ActualWidth;
            double height = SparklineHost.ActualHeight;
            // Before layout the size is still 0. SizeChanged calls this again once the host is
            // measured.
            if (width <= 0 || height <= 0) return; // se redibuja en SizeChanged

            double min = trend.Min();
            double range = trend.Max() - min;
            // 3 px margins on the left and right leave width - 6 for the span. For example, width
            // 80 with 5 points gives a step of 18.5.
            double stepX = (width - 6) / (trend.Count - 1);

            var points = new PointCollection(trend.Count);
            for (int i = 0; i < trend.Count; i++)
            {
                // A flat series has range 0. Drawing it at mid-height avoids dividing by zero.
                double norm = range == 0 ? 0.5 : (trend[i] - min) / range;
                // margen de 3 px arriba/abajo para que el trazo no se corte
                points.Add(new Point(3 + i * stepX, height - 3 - norm * (height - 6)));
            }

            Sparkline.Points = points;
            Point last = points[^1];
            // Offsetting by half the dot size centres the end dot on the last point.
            Canvas.SetLeft(SparklineEnd, last.X - SparklineEnd.Width / 2);
            Canvas.SetTop(SparklineEnd, last.Y - SparklineEnd.Height / 2);
        }
    }
}
