/*
 * A city within a province and country, holding its sectors.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class SisCiudadeViewModel : ValidatableModel
{
    [ObservableProperty] public int idCiudad;
    [ObservableProperty] public int idPais;
    [ObservableProperty] public int idProvincia;
    /// <summary>
    /// Declared nullable, but Required still fails a null, empty or blank name.
    /// </summary>
    [Required(ErrorMessage = "El nombre de la ciudad es obligatorio")] [ObservableProperty] public string? ciuNombre;
    [ObservableProperty] public ICollection<SisSectorViewModel>? sisSectors;
}
