/*
 * A vacation request by one employee: days, the start, end and add dates, two char fields, an
 * authorizer, a year as a string, a note and an observation. Only empCod carries a rule.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomSolicitudVacacioneViewModel : ValidatableModel
{
    [ObservableProperty] private string? ciaCodigo;
    [Required(ErrorMessage = "El empleado es obligatorio")] [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private decimal dias;
    [ObservableProperty] private DateOnly fechaInicial;
    [ObservableProperty] private DateOnly fechaFinal;
    [ObservableProperty] private DateOnly fechaAdd;
    /// <summary>
    /// vacTrabaja and solEstado both start as '\0' until assigned.
    /// </summary>
    [ObservableProperty] private char vacTrabaja;
    [ObservableProperty] private char solEstado;
    [ObservableProperty] private string? autorizado;
    /// <summary>
    /// A string here, unlike the int vacFanio in the vacation payment model.
    /// </summary>
    [ObservableProperty] private string? ano;
    [ObservableProperty] private string? solNota;
    [ObservableProperty] private string? solObservacion;
    [ObservableProperty] private int solVacaId;
}
