/*
 * A medical leave type with a required name, a note, an add date, a day count, a status char and a
 * decimal percentage to discount.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomTiposLicenciasMedicaViewModel : ValidatableModel
{
    [ObservableProperty] public int idTipoLicencia;
    [Required(ErrorMessage = "El nombre del tipo de licencia es obligatorio")] [ObservableProperty] public string tipoLicNombre = null!;
    [ObservableProperty] public string? tipoLicNota;
    [ObservableProperty] public DateOnly tipoLicFechaAdd;
    [ObservableProperty] public int tipoLicDias;
    [ObservableProperty] public char tipoLicEstado;
    /// <summary>
    /// No Range attribute applies, so any decimal passes DataAnnotations validation.
    /// </summary>
    [ObservableProperty] public decimal tipoPorcientoDescontar;
}
