using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

/// <summary>
/// A loan or invoice a settlement pays off: its document key and the balance it settles.
/// </summary>
public partial class LiqDocViewModel : ObservableObject
{
    [ObservableProperty] private string? documento;
    [ObservableProperty] private decimal monto;
}
