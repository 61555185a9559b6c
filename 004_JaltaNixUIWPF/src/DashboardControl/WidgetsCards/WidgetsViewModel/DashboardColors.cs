/*
 * Holds accent colors as compile-time hex string constants in two static classes, HrColors and
 * PayrollColors.
 */
namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

internal static class HrColors
{
    public const string Accent = "#8B5CF6";
}

internal static class PayrollColors
{
    public const string Accent = "#3B82F6";
}
