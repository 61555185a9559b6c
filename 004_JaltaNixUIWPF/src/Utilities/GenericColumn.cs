namespace JaltaNix.UI.WPF.Utilities;

/// <summary>
/// A column of GenericSearchWindow: the row property it shows, its header and whether it is visible.
/// </summary>
public record GenericColumn(string Binding, string Header, bool IsVisible = true)
{
    // Some pages name the flag isVisible.
    public GenericColumn(string binding, string header, bool? isVisible) : this(binding, header, isVisible ?? true) { }
}
