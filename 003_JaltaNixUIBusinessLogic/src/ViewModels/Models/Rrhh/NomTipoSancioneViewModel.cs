/*
 * A sanction-type catalog row that the employee sanction model reaches through
 * idTipoSancionNavigation; a null or blank name fails validation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomTipoSancioneViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipoSancion;
    [Required(ErrorMessage = "El nombre del tipo de sanción es obligatorio")] [ObservableProperty] public string tipoSanNombre = null!;
    [ObservableProperty] public string? tipoSanNota;
}
