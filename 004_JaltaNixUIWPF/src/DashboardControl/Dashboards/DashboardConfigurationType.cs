/*
 * Marks whether a dashboard configuration concerns a new dashboard or an existing one.
 */
namespace JaltaNix.UI.WPF.DashboardControl.Dashboards;

public enum DashboardConfigurationType
{
    New = 0,
    Existing = 1
}
