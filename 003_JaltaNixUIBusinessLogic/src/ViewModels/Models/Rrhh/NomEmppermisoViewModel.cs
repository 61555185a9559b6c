/*
 * An employee permission record: a date range, optional start and end times as strings, a vacation
 * flag and year, and hour and minute amounts. The employee code and the permission type are
 * validated. empNom, tipoPermisoNombre and tiempoPermiso are display strings kept beside the ids.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomEmppermisoViewModel : ValidatableModel
{
    [ObservableProperty] public int idPermiso;
    [ObservableProperty] public string? ciaCodigo;
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] public string? empCod;
    /// <summary>
    /// A type id of 0 fails the Range check with "Debe seleccionar el tipo de permiso".
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar el tipo de permiso")] [ObservableProperty] public int idTipopermiso;
    [ObservableProperty] public DateOnly permFechai;
    [ObservableProperty] public DateOnly permFechaf;
    [ObservableProperty] public string? permHorai;
    [ObservableProperty] public string? permHoraf;
    [ObservableProperty] public char permVacaciones;
    [ObservableProperty] public int perVacano;
    [ObservableProperty] public string? permNota;
    [ObservableProperty] public string? permAutoriza;
    /// <summary>
    /// Both time parts are non-nullable strings initialized to null! with no Required rule, so a
    /// fresh instance holds null in each.
    /// </summary>
    [ObservableProperty] public string permTiempohora = null!;
    [ObservableProperty] public string permTiempominuto = null!;
    [ObservableProperty] public int diaPermisos;
    [ObservableProperty] public NomTippermisoViewModel? idTipopermisoNavigation;
    [ObservableProperty] public string? empNom;
    [ObservableProperty] public string? tipoPermisoNombre;
    [ObservableProperty] public string? tiempoPermiso;
}
