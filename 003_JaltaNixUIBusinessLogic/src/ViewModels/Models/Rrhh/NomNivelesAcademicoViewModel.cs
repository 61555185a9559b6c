/*
 * An academic-level catalog row; only nivelNombre is validated, and it starts null through null!,
 * so a fresh row fails Required.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomNivelesAcademicoViewModel : ValidatableModel
{
    [ObservableProperty] public int nivelId;
    [Required(ErrorMessage = "El nombre del nivel académico es obligatorio")] [ObservableProperty] public string nivelNombre = null!;
    [ObservableProperty] public string? nivelNota;
}
