/*
 * Holds one employee status change as bindable properties: the employee, the Empesta and EmpNest
 * chars, name, position, department, note, the change date, the hire date, the registration
 * timestamp, the user and an id. The employee and the change date carry Required messages.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomActivacionViewModel : ValidatableModel
{
    [ObservableProperty] private string? ciaCodigo;
    [Required(ErrorMessage = "Debe seleccionar un empleado")] [ObservableProperty] private string? empCod;
    /// <summary>
    /// Both chars hold '\0' on a new instance until they are assigned.
    /// </summary>
    [ObservableProperty] private char empEsta;
    [ObservableProperty] private char empNest;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private string? empCar;
    [ObservableProperty] private string? empDep;
    [ObservableProperty] private string? empNota;
    /// <summary>
    /// Nullable so that an empty picker gives null, which Required rejects; a non-nullable DateOnly
    /// would never fail the check.
    /// </summary>
    [Required(ErrorMessage = "La fecha del cambio es obligatoria")] [ObservableProperty] private DateOnly? empFec;
    [ObservableProperty] private DateOnly? empFechaIngreso;
    [ObservableProperty] private DateTime fechaRegistro;
    [ObservableProperty] private string usuario;
    [ObservableProperty] private int id;
}
