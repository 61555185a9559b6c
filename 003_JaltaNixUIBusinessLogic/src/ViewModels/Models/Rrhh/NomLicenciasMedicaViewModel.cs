/*
 * A medical leave record: employee, leave type, and the add, start, end and effective dates. It
 * also holds authorization, doctor, reference and notes, plus day counts and the payment days
 * split between start and return. The employee code and the leave type are validated. empNom,
 * tipoLicNombre and nameAutorizador are display strings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomLicenciasMedicaViewModel : ValidatableModel
{
    [ObservableProperty] public string? ciaCodigo;
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] public string? empCod;
    [ObservableProperty] public DateOnly licFechaAdd;
    [ObservableProperty] public DateOnly licFechaInicial;
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar el tipo de licencia")] [ObservableProperty] public int idTipoLicencia;
    [ObservableProperty] public DateOnly licFechaFinal;
    [ObservableProperty] public string? licAutorizada;
    [ObservableProperty] public string? licMedico;
    [ObservableProperty] public string? licReferencia;
    [ObservableProperty] public string? licNota;
    [ObservableProperty] public int idLicencia;
    /// <summary>
    /// licDias is a decimal while licDiasOrigen is an int, so only licDias can hold a fractional
    /// day count such as 2.5.
    /// </summary>
    [ObservableProperty] public decimal licDias;
    [ObservableProperty] public int licDiasOrigen;
    [ObservableProperty] public bool esHospitalaria;
    [ObservableProperty] public DateOnly licFechaEfectiva;
    /// <summary>
    /// The two payment-day values are stored on their own; no property here derives them from
    /// licDias.
    /// </summary>
    [ObservableProperty] public decimal licDiasPagoInicio;
    [ObservableProperty] public decimal licDiasPagoRegreso;
    [ObservableProperty] public NomTiposLicenciasMedicaViewModel? idTipoLicenciaNavigation;
    [ObservableProperty] public string? empNom;
    [ObservableProperty] public string? tipoLicNombre;
    [ObservableProperty] public string? nameAutorizador;
}
