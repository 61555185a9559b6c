/*
 * Wraps one widget in the card view chosen by its runtime type, with the widget as DataContext so
 * the views' bindings resolve against it. A double click asks the widget for its detail table and
 * shows it in a WidgetDetailWindow labelled with the current filter's period.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.WPF.DashboardControl.Controls;
using JaltaNix.UI.WPF.DashboardControl.Detail;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsPages;
using JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

namespace JaltaNix.UI.WPF.DashboardControl.Resources.DashboardControl;

/// <summary>
/// One widget's card: the view of its kind over the widget (the headcount through KpiCard, bound
/// to its members); a double click opens its detail window with the rows behind the figure.
/// </summary>
public class WidgetHost : ContentControl
{
    public WidgetHost(WidgetBase widget, Func<DashboardFilter> filter)
    {
        DataContext = widget;
        Margin = new Thickness(4);
        // The switch takes the first matching arm, so EmployeesCountViewModel gets the KpiCard
        // before the generic kinds are tried; any other type shows only its bold name.
        Content = widget switch
        {
            EmployeesCountViewModel => Bound(new KpiCard(), (KpiCard.TitleProperty, nameof(widget.DisplayName)),
                (KpiCard.ValueTextProperty, nameof(EmployeesCountViewModel.EmpCount)), (KpiCard.CurrentProperty, nameof(EmployeesCountViewModel.EmpCount)),
                (KpiCard.PreviousProperty, nameof(EmployeesCountViewModel.PreviousCount)), (KpiCard.TrendProperty, nameof(EmployeesCountViewModel.Trend)),
                (KpiCard.ComparisonLabelProperty, nameof(EmployeesCountViewModel.ComparisonLabel)),
                (KpiCard.TargetProperty, nameof(widget.TargetValue)), (KpiCard.TargetIsMaximumProperty, nameof(widget.TargetIsMaximum))),
            KpiWidgetViewModel => new KpiWidgetView(),
            CartesianWidgetViewModel => new CartesianWidgetView(),
            PieWidgetViewModel => new PieWidgetView(),
            ListWidgetViewModel => new ListWidgetView(),
            _ => new TextBlock { Text = widget.DisplayName, FontWeight = FontWeights.Bold },
        };
        MouseDoubleClick += async (_, e) =>
        {
            e.Handled = true;
            // The filter is read through the delegate at click time, so the detail uses the
            // current one; no window opens when HasDetail is false or the table is null.
            if (widget.HasDetail && await widget.GetDetailAsync(filter(), default) is { } table)
                new WidgetDetailWindow(widget.DisplayName, filter().PeriodLabel ?? "", table, widget.Module) { Owner = Window.GetWindow(this) }.Show();
        };
    }

    /// <summary>
    /// Binds each property to a path on the DataContext and returns the same view, so it can serve
    /// as a switch arm.
    /// </summary>
    private static FrameworkElement Bound(FrameworkElement view, params (DependencyProperty Property, string Path)[] bindings)
    {
        foreach (var (property, path) in bindings) view.SetBinding(property, path);
        return view;
    }
}
