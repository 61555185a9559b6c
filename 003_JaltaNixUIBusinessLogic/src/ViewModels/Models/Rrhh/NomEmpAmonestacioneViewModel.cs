/*
 * A warning record for one employee: the employee code and the warning type are validated, and the
 * date and notes are free. It also has optional navigation view models for the type and the
 * employee.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomEmpAmonestacioneViewModel : ValidatableModel
{
    [ObservableProperty] public int idAmonestacion;
    [ObservableProperty] public string? ciaCodigo;
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] public string empCod = null!;
    /// <summary>
    /// A type id of 0, the default before any selection, fails the Range check.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "Debe seleccionar el tipo de amonestación")] [ObservableProperty] public int idTipoAmonestacion;
    /// <summary>
    /// Reads 0001-01-01 (DateOnly's default) when nothing is assigned.
    /// </summary>
    [ObservableProperty] public DateOnly amoFecha;
    [ObservableProperty] public string? amoNota;
    [ObservableProperty] public string? amoNotificada;
    [ObservableProperty] public NomTipoAmonestacionViewModel? idTipoAmonestacionNavigation;
    [ObservableProperty] public NomEmpleadoViewModel? nomEmpleado;
}
