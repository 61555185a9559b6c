/*
 * A permission-type catalog row with an integer id and a required name, reached from permission
 * records through idTipopermisoNavigation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomTippermisoViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipopermiso;
    [Required(ErrorMessage = "El nombre del tipo de permiso es obligatorio")] [ObservableProperty] public string tipopNombre = null!;
}
