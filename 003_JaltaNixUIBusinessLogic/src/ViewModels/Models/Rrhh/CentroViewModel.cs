using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class CentroViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string? nombre;
}
