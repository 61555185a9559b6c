/*
 * Declares a delegate for drag notifications that carries only the WidgetHost; it shares its name
 * with WPF's DragEventHandler.
 */
namespace JaltaNix.UI.WPF.DashboardControl.Resources.DashboardControl.Models;

public delegate void DragEventHandler(WidgetHost widgetHost);
