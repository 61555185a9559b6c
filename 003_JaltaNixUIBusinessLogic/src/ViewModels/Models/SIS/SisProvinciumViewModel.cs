/*
 * A province in a country that holds its cities, each a SisCiudadeViewModel; provNombre is
 * required even though it is declared nullable.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class SisProvinciumViewModel : ValidatableModel
{
    [ObservableProperty] public int idPais;
    [ObservableProperty] public int idProvincia;
    [Required(ErrorMessage = "El nombre de la provincia es obligatorio")] [ObservableProperty] public string? provNombre;
    [ObservableProperty] public ICollection<SisCiudadeViewModel>? sisCiudades;
}
