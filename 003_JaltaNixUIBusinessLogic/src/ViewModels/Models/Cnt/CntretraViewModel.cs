/*
 * Holds six text keys and an optional date as bindable properties, each raising PropertyChanged
 * through its generated property.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;

public partial class CntretraViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string pertra;
    [ObservableProperty] private string lottra;
    [ObservableProperty] private string tiptra;
    [ObservableProperty] private string doctra;
    [ObservableProperty] private string codban;
    /// <summary>
    /// Nullable, so an unset date stays null instead of defaulting to DateOnly.MinValue.
    /// </summary>
    [ObservableProperty] private DateOnly? fechatra;
}
