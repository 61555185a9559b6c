/*
 * Places each widget of the bound DashboardsViewModel on a Canvas in 170-unit cells. Every card is
 * laid out again whenever the Widgets collection changes, and the canvas is sized to its farthest
 * card so the scroll viewer can scroll.
 */
using System.Windows.Controls;
using JaltaNix.UI.WPF.DashboardControl.Dashboards;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

namespace JaltaNix.UI.WPF.DashboardControl.Resources.DashboardControl;

/// <summary>
/// Lays the widgets of a <see cref="DashboardsViewModel"/> on a canvas of cells, each at its row
/// and column and as large as its size (rows by columns).
/// </summary>
public class DashboardHost : UserControl
{
    private const double Cell = 170;

    public Canvas WidgetsCanvas { get; } = new();

    public DashboardHost()
    {
        Content = new ScrollViewer { Content = WidgetsCanvas, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
        // Layout starts only once the DataContext is a DashboardsViewModel.
        DataContextChanged += (_, _) =>
        {
            if (DataContext is not DashboardsViewModel vm) return;
            vm.Widgets.CollectionChanged += (_, _) => Arrange(vm);
            Arrange(vm);
        };
    }

    private void Arrange(DashboardsViewModel vm)
    {
        WidgetsCanvas.Children.Clear();
        double width = 0, height = 0;
        foreach (var widget in vm.Widgets)
        {
            string size = widget.WidgetSize.ToString();
            // The size name is split at "By": the first word gives rows and the second columns, so
            // TwoByThree is 2 rows by 3 columns, 502 wide and 332 high.
            int rows = Span(size[..size.IndexOf("By")]), columns = Span(size[(size.IndexOf("By") + 2)..]);
            // Subtracting 8 leaves room for the 4-unit margin WidgetHost puts on each side.
            var host = new WidgetHost(widget, () => vm.Filter) { Width = columns * Cell - 8, Height = rows * Cell - 8 };
            Canvas.SetLeft(host, (widget.ColumnIndex ?? 0) * Cell);
            Canvas.SetTop(host, (widget.RowIndex ?? 0) * Cell);
            WidgetsCanvas.Children.Add(host);
            (width, height) = (System.Math.Max(width, Canvas.GetLeft(host) + host.Width), System.Math.Max(height, Canvas.GetTop(host) + host.Height));
        }
        (WidgetsCanvas.Width, WidgetsCanvas.Height) = (width, height);
    }

    /// <summary>
    /// Any word other than One or Two counts as 3.
    /// </summary>
    private static int Span(string word) => word switch { "One" => 1, "Two" => 2, _ => 3 };
}
