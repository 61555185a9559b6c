/*
 * Holds one report template's fields as bindable properties; each field gets a generated
 * PascalCase property that raises PropertyChanged when it is set to a different value.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Admin;

/// <summary>
/// A Word report template as the template manager lists and edits it.
/// </summary>
public partial class SysReportTemplateViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string name = string.Empty;
    [ObservableProperty] private string? description;
    [ObservableProperty] private string? moduleCode;
    [ObservableProperty] private string? moduleName;
    [ObservableProperty] private string? targetPaper;
    [ObservableProperty] private bool hideCertifiedSignContainer;
    [ObservableProperty] private bool canPrint;
    /// <summary>
    /// Kept as text, so the list shows whatever string was assigned and has no number to sort or
    /// add up.
    /// </summary>
    [ObservableProperty] private string? fileSize;
    [ObservableProperty] private DateTime createdDate;
}
