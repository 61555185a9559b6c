/*
 * An absence-type catalog row with a required name, an optional note and a boolean tipoDescontar
 * that starts false. Absence records point to it by idTipoAusencia.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomTipoAusenciaViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipoAusencia;
    [Required(ErrorMessage = "El nombre del tipo de ausencia es obligatorio")] [ObservableProperty] public string tipoAusNombre = null!;
    [ObservableProperty] public string? tipoAusNota;
    [ObservableProperty] public bool tipoDescontar;
}
