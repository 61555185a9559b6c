/*
 * Form item for a sector, holding two ids and a name; Validate reports secNombre while it is null,
 * empty or blank.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class SisSectorViewModel : ValidatableModel
{
    [ObservableProperty] public int idSector;
    [ObservableProperty] public int idCiudad;
    [Required(ErrorMessage = "El nombre del sector es obligatorio")] [ObservableProperty] public string? secNombre;
}
