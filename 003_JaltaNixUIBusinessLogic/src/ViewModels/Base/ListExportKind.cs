namespace JaltaNix.UI.BusinessLogic.ViewModels.Base;

/// <summary>
/// What a list page's export buttons ask the page to write.
/// </summary>
public enum ListExportKind
{
    Excel,
    Csv
}
