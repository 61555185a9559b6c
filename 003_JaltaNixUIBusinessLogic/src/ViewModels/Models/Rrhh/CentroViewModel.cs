/*
 * Holds one institution, with an id and a name that is required by its validation attribute.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class CentroViewModel : ValidatableModel
{
    [ObservableProperty] private int id;
    [Required(ErrorMessage = "El nombre de la institución es obligatorio")] [ObservableProperty] private string? nombre;
}
