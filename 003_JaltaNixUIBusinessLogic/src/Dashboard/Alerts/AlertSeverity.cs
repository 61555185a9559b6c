/*
 * Two alert severity levels; the incomplete-data rule raises Warning.
 */
namespace JaltaNix.UI.BusinessLogic.Dashboard.Alerts;

public enum AlertSeverity
{
    Warning,
    Critical
}
