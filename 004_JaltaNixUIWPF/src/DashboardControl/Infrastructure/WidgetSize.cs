namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>A widget's footprint on the dashboard grid, columns by rows.</summary>
public enum WidgetSize
{
    OneByOne,
    OneByTwo,
    TwoByOne,
    TwoByTwo,
    TwoByThree,
    ThreeByTwo,
    ThreeByThree
}
