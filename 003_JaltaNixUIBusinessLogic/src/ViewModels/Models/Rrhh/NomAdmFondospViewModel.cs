/*
 * Editable AFP catalog row with an integer id and a name that Required rejects when null, empty or
 * whitespace.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomAdmFondospViewModel : ValidatableModel
{
    [ObservableProperty] private int admFondosId;
    [Required(ErrorMessage = "El nombre de la AFP es obligatorio")] [ObservableProperty] private string admFondoNombre;
}
