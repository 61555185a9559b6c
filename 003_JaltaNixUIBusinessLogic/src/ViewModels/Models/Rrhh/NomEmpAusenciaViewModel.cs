/*
 * An absence record for one employee over a date range, validated on its type and employee code.
 * Unlike the warning and sanction models, its navigation properties hold JaltaNix.Data.Models
 * entities rather than view models. empNom and tipoAusenciaNom carry display names as plain
 * strings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomEmpAusenciaViewModel : ValidatableModel
{
    [ObservableProperty] public int idAusencia;
    [ObservableProperty] public string? ciaCodigo;
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar el tipo de ausencia")] [ObservableProperty] public int idTipoAusencia;
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] public string empCod = null!;
    [ObservableProperty] public DateOnly ausFecha;
    /// <summary>
    /// No attribute ties ausFechaf to ausFecha, and both start at DateOnly.MinValue.
    /// </summary>
    [ObservableProperty] public DateOnly ausFechaf;
    [ObservableProperty] public string? ausNota;
    [ObservableProperty] public string? ausNotificada;
    [ObservableProperty] public int configuracionDias;
    [ObservableProperty] public NomTipoAusencia? idTipoAusenciaNavigation;
    [ObservableProperty] public NomEmpleado? nomEmpleado;
    [ObservableProperty] public string? empNom;
    [ObservableProperty] public string? tipoAusenciaNom;
}
