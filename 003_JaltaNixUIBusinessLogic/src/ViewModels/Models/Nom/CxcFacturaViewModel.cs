using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class CxcFacturaViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string factTipo;
    [ObservableProperty] private string factCodigo;
    [ObservableProperty] private string factPagare;
    [ObservableProperty] private decimal factBalance;
}
