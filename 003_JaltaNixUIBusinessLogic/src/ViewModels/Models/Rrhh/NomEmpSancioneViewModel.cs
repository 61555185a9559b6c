/*
 * A sanction record for one employee with three dates and notes; it requires an employee code and
 * a sanction type id of at least 1.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomEmpSancioneViewModel : ValidatableModel
{
    [ObservableProperty] public string? ciaCodigo;
    /// <summary>
    /// Declared nullable, yet Required still rejects a null, empty or whitespace code.
    /// </summary>
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] public string? empCod;
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar el tipo de sanción")] [ObservableProperty] public int idTipoSancion;
    [ObservableProperty] public int idSancion;
    [ObservableProperty] public DateOnly sanFecha;
    /// <summary>
    /// Three separate DateOnly values; none is derived from another here, and any unset one reads
    /// 0001-01-01.
    /// </summary>
    [ObservableProperty] public DateOnly sanFechaf;
    [ObservableProperty] public DateOnly sanFechai;
    [ObservableProperty] public string? sanNota;
    [ObservableProperty] public string? sanNotificada;
    [ObservableProperty] public NomTipoSancioneViewModel? idTipoSancionNavigation;
    [ObservableProperty] public NomEmpleadoViewModel? nomEmpleado;
}
