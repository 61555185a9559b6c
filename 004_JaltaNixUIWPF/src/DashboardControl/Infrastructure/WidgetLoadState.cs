/*
 * The load states a widget can report: loading, ready, empty or error.
 */
namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

public enum WidgetLoadState
{
    Loading = 0,
    Ready = 1,
    Empty = 2,
    Error = 3
}
