/*
 * Editable ARS catalog row with an integer id and a required name, so an empty or blank name fails
 * validation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomAdmRiesgoViewModel : ValidatableModel
{
    [ObservableProperty] private int admRiesgoId;
    [Required(ErrorMessage = "El nombre de la ARS es obligatorio")] [ObservableProperty] private string admRiesgoNombre;
}
