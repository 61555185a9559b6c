/*
 * A warning-type catalog row that the employee warning model reaches through idTipoAmonestacion;
 * the name is required and the note optional.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomTipoAmonestacionViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipoAmonestacion;
    [Required(ErrorMessage = "El nombre del tipo de amonestación es obligatorio")] [ObservableProperty] public string tipoAmoNombre = null!;
    [ObservableProperty] public string? tipoAmoNota;
}
