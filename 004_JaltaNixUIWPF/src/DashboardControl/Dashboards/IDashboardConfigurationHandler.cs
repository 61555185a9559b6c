/*
 * Contract for receiving the outcome of a dashboard configuration step and for checking a proposed
 * dashboard name.
 */
namespace JaltaNix.UI.WPF.DashboardControl.Dashboards;

public interface IDashboardConfigurationHandler
{
    void DashboardConfigurationComplete(DashboardConfigurationType type, bool save, string newName);
    DashboardNameValidResponse DashboardNameValid(string name);
}
