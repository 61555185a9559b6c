/*
 * Country item: Validate reports paisNombre while it is null, empty or blank, and SisProvincia
 * starts as an empty list rather than null.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class sisPaiseViewModel : ValidatableModel
{
    [ObservableProperty] private int idPais;
    [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "El nombre del país es obligatorio")] [ObservableProperty] private string? paisNombre;
    [ObservableProperty] private List<SisProvinciumViewModel> sisProvincia = new();
}
