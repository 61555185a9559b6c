/*
 * Renders the dashboard Canvas into a landscape letter-size PDF built from bitmap pages. Export
 * checks that there is something to print, asks for a path, shows a wait cursor while Save runs,
 * then opens the file. Save measures the visible widgets, scales the content to the page width,
 * and lets Slices split the height into bands cut between widgets where possible. RenderPage draws
 * each band with the header and page label into a 192-DPI bitmap, which is PNG-encoded and
 * stretched over one whole PDF page. Layout uses WPF units (96 per inch); PDF sizes use points (72
 * per inch).
 */
using Microsoft.Win32;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JaltaNix.UI.WPF.DashboardControl.Detail;

/// <summary>Exportación a PDF del dashboard en orientación horizontal.</summary>
internal static class DashboardPdfExporter
{
    /// <summary>
    /// 792 × 612 points, the PDF page size.
    /// </summary>
    private const double PageWidthPoints = 11 * 72d;
    private const double PageHeightPoints = 8.5 * 72d;
    /// <summary>
    /// The same page in WPF units, 1056 × 816, used for all layout.
    /// </summary>
    private const double PageWidth = 11 * 96d;
    private const double PageHeight = 8.5 * 96d;
    private const double Margin = 36d;
    private const double HeaderHeight = 58d;
    private const double FooterHeight = 18d;
    private const double Dpi = 192d;

    public static void Export(Window owner, Canvas widgets, string title, string subtitle)
    {
        // A zero ActualWidth means the canvas has not been laid out, so there is nothing to
        // measure.
        if (widgets is null || widgets.Children.Count == 0 || widgets.ActualWidth <= 0)
        {
            MessageBox.Show(owner, "No hay widgets que exportar.", "Exportar a PDF", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }

        SaveFileDialog dialog = new() { Filter = "Archivos PDF (*.pdf)|*.pdf", FileName = $"Dashboard_{DateTime.Now:yyyyMMdd_HHmm}.pdf" };
        if (dialog.ShowDialog(owner) != true) return;

        try
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Save(dialog.FileName, widgets, title, subtitle);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // The cursor is reset before the message box so the warning does not show a wait
            // cursor; finally resets it on every other path.
            Mouse.OverrideCursor = null;
            MessageBox.Show(owner, $"No se pudo guardar el archivo. Si está abierto en otro programa, ciérralo e inténtalo de nuevo.\n\n{ex.Message}", "Exportar a PDF", MessageBoxButton.OK, MessageBoxImage.Warning);
            return;
        }
        finally { Mouse.OverrideCursor = null; }

        try
        {
            Process.Start(new ProcessStartInfo { FileName = dialog.FileName, UseShellExecute = true });
        }
        catch (Exception ex)
        {
            Debug.WriteLine($"[Dashboard] No se pudo abrir {dialog.FileName}: {ex.Message}");
            MessageBox.Show(owner, $"El archivo se guardó en:\n{dialog.FileName}", "Exportar a PDF", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }

    internal static void Save(string path, Canvas widgets, string title, string subtitle)
    {
        List<Rect> bounds = WidgetBounds(widgets);
        // Taking the farther of the canvas edge and the widget edges keeps widgets that overflow
        // the canvas on the page.
        double width = Math.Max(widgets.ActualWidth, bounds.Select(b => b.Right).DefaultIfEmpty(0).Max());
        double height = Math.Max(widgets.ActualHeight, bounds.Select(b => b.Bottom).DefaultIfEmpty(0).Max());
        const double ContentWidth = PageWidth - (Margin * 2);
        const double ContentHeight = PageHeight - HeaderHeight - (Margin * 2) - FooterHeight;
        // Content is shrunk to fit the width but never enlarged; e.g. width 1968 against 984
        // available gives scale 0.5.
        double scale = Math.Min(1, ContentWidth / width);
        // ContentHeight is 816 − 58 − 72 − 18 = 668; dividing by the scale gives the canvas height
        // per page, 1336 at scale 0.5.
        List<(double Top, double Bottom)> slices = Slices(bounds, height, ContentHeight / scale);

        PageTheme theme = new(
            Resource("AppBackgroundBrush", Brushes.White),
            Resource("AppForegroundBrush", Brushes.Black),
            Resource("AppSecondaryForegroundBrush", Brushes.Gray),
            VisualTreeHelper.GetDpi(widgets).PixelsPerDip);

        using PdfDocument document = new();
        document.Info.Title = title;

        for (int page = 0; page < slices.Count; page++)
        {
            (double top, double bottom) = slices[page];
            BitmapSource image = RenderPage(widgets, width, top, bottom, scale, title, subtitle, $"Página {page + 1} de {slices.Count}", theme);
            PdfPage pdfPage = document.AddPage();
            pdfPage.Width = XUnit.FromPoint(PageWidthPoints);
            pdfPage.Height = XUnit.FromPoint(PageHeightPoints);

            using MemoryStream stream = new();
            PngBitmapEncoder encoder = new();
            encoder.Frames.Add(BitmapFrame.Create(image));
            encoder.Save(stream);
            // Rewinding lets XImage read the PNG from its first byte.
            stream.Position = 0;
            using XGraphics graphics = XGraphics.FromPdfPage(pdfPage);
            using XImage xImage = XImage.FromStream(stream);
            graphics.DrawImage(xImage, 0, 0, PageWidthPoints, PageHeightPoints);
        }

        document.Save(path);
    }

    private static BitmapSource RenderPage(Canvas widgets, double width, double top, double bottom, double scale, string title, string subtitle, string pageLabel, PageTheme theme)
    {
        DrawingVisual visual = new();
        using (DrawingContext dc = visual.RenderOpen())
        {
            dc.DrawRectangle(theme.Background, null, new Rect(0, 0, PageWidth, PageHeight));
            DrawText(dc, title, 18, FontWeights.SemiBold, theme.Foreground, new Point(Margin, Margin), theme.PixelsPerDip);
            DrawText(dc, subtitle, 11, FontWeights.Normal, theme.Secondary, new Point(Margin, Margin + 28), theme.PixelsPerDip);
            // The absolute viewbox picks the band from the live canvas; the target rectangle keeps
            // the band's proportions times scale, so Fill does not distort it.
            VisualBrush brush = new(widgets) { ViewboxUnits = BrushMappingMode.Absolute, Viewbox = new Rect(0, top, width, bottom - top), Stretch = Stretch.Fill };
            dc.DrawRectangle(brush, null, new Rect(Margin, Margin + HeaderHeight, width * scale, (bottom - top) * scale));

            FormattedText label = Text(pageLabel, 9, FontWeights.Normal, theme.Secondary, theme.PixelsPerDip);
            dc.DrawText(label, new Point(PageWidth - Margin - label.Width, PageHeight - Margin - label.Height));
        }

        // 1056 × 192 / 96 = 2112 by 1632 pixels, twice screen resolution.
        RenderTargetBitmap bitmap = new((int)(PageWidth * Dpi / 96), (int)(PageHeight * Dpi / 96), Dpi, Dpi, PixelFormats.Pbgra32);
        bitmap.Render(visual);
        bitmap.Freeze();
        return bitmap;
    }

    private sealed record PageTheme(Brush Background, Brush Foreground, Brush Secondary, double PixelsPerDip);

    /// <summary>
    /// Bounds are transformed into canvas coordinates, so Canvas.Left/Top and render transforms are
    /// included; hidden or unsized children are ignored.
    /// </summary>
    private static List<Rect> WidgetBounds(Canvas widgets) => widgets.Children.OfType<FrameworkElement>()
        .Where(c => c.Visibility == Visibility.Visible && c.ActualWidth > 0 && c.ActualHeight > 0)
        .Select(c => c.TransformToAncestor(widgets).TransformBounds(new Rect(c.RenderSize)))
        .ToList();

    private static List<(double top, double bottom)> Slices(IReadOnlyList<Rect> bounds, double height, double maxHeight)
    {
        // Cada corte cae a mitad del espacio entre el final de un widget y el inicio del siguiente.
        double Gap(double bottom)
        {
            // The cut lies midway between a widget's bottom and the nearest top below it, or the
            // content height if none; Max keeps it from rising above the bottom. Example: bottom
            // 300, next top 320, cut at 310.
            double next = bounds.Select(o => o.Top).Where(t => t >= bottom - .5).DefaultIfEmpty(height).Min();
            return (bottom + Math.Max(bottom, next)) / 2;
        }

        List<(double Top, double Bottom)> slices = [];
        double top = 0;
        // The 0.5 tolerance avoids a final sliver band thinner than half a unit.
        while (top < height - .5)
        {
            double limit = top + maxHeight;
            if (limit >= height) { slices.Add((top, height)); break; }
            // Of the gap cuts past top, within the page, and not crossing any widget, the lowest
            // is taken to fill the page; with none, the cut falls at limit and may split a widget.
            // Example: maxHeight 668, cuts 310 and 705 give band (0, 310).
            double bottom = bounds.Select(b => Gap(b.Bottom)).Where(c => c > top + .5 && c <= limit && !bounds.Any(o => o.Top < c - .5 && o.Bottom > c + .5)).DefaultIfEmpty(limit).Max();
            slices.Add((top, bottom));
            top = bottom;
        }
        return slices;
    }

    private static void DrawText(DrawingContext dc, string text, double size, FontWeight weight, Brush brush, Point origin, double pixelsPerDip)
    {
        FormattedText formatted = Text(text ?? string.Empty, size, weight, brush, pixelsPerDip);
        // Long titles are clipped to one line across the content width with an ellipsis.
        formatted.MaxTextWidth = PageWidth - (Margin * 2);
        formatted.MaxLineCount = 1;
        formatted.Trimming = TextTrimming.CharacterEllipsis;
        dc.DrawText(formatted, origin);
    }

    private static FormattedText Text(string text, double size, FontWeight weight, Brush brush, double pixelsPerDip) => new(
        text, CultureInfo.GetCultureInfo("es-DO"), FlowDirection.LeftToRight,
        new Typeface(new FontFamily("Segoe UI"), FontStyles.Normal, weight, FontStretches.Normal), size, brush, pixelsPerDip);

    /// <summary>
    /// Falls back when there is no current Application or the resource is missing or not a Brush.
    /// </summary>
    private static Brush Resource(string key, Brush fallback) => Application.Current?.TryFindResource(key) as Brush ?? fallback;
}
