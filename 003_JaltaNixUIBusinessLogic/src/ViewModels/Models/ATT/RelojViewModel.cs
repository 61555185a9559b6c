using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

/// <summary>
/// A time clock (reloj).
/// </summary>
public partial class RelojViewModel : ObservableObject
{
    [ObservableProperty] private int id;
}
