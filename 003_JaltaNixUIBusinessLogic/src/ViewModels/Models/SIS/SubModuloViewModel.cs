/*
 * Item with an id and a name; Validate reports the name as missing while it is null, empty or
 * blank.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class SubModuloViewModel : ValidatableModel
{
    [ObservableProperty] public int id;
    [Required(ErrorMessage = "El nombre del submódulo es obligatorio")] [ObservableProperty] public string nombre = null!;
}
