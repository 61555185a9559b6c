/*
 * Holds one reason, with an id and a description that is required by its validation attribute.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class MotivoViewModel : ValidatableModel
{
    [ObservableProperty] private int id;
    [Required(ErrorMessage = "La descripción del motivo es obligatoria")] [ObservableProperty] private string descripcion;
}
