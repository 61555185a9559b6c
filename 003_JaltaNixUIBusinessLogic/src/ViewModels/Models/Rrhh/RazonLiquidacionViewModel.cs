/*
 * A liquidation reason whose description starts as the empty string, which Required already
 * rejects.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class RazonLiquidacionViewModel : ValidatableModel
{
    [ObservableProperty] private int id;
    [Required(ErrorMessage = "La descripción es obligatoria")] [ObservableProperty] private string descripcion = string.Empty;
}
