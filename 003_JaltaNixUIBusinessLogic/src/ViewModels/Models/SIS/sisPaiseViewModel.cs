using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class sisPaiseViewModel : ObservableObject
{
    [ObservableProperty] private int idPais;
    [ObservableProperty] private string? paisNombre;
    [ObservableProperty] private List<SisProvinciumViewModel> sisProvincia = new();
}
