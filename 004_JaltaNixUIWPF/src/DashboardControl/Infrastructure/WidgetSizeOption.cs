namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>
/// One row of the widget's right-click Tamaño menu: "S"/"M"/"L" plus the grid
/// footprint.
/// </summary>
/// <param name="Label">"S", "M", or "L" - positional within the widget's own size list.</param>
/// <param name="Size">The grid footprint this option would switch the widget to.</param>
/// <param name="IsCurrent">True when the widget is currently rendered at this size.</param>
public sealed record WidgetSizeOption(string Label, WidgetSize Size, bool IsCurrent)
{
    /// <summary>
    /// Positional S/M/L label. A two-size widget's options are S and L only.
    /// </summary>
    /// <param name="index">Position of the option within the widget's own size list.</param>
    /// <param name="count">Total number of sizes this widget supports.</param>
    public static string LabelFor(int index, int count) => count == 2
        ? (index == 0 ? "S" : "L")
        : index switch
        {
            0 => "S",
            1 => "M",
            _ => "L"
        };
}
