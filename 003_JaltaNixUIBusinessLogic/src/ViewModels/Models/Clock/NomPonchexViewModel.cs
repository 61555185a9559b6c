/*
 * Carries one clock punch as bindable properties: company and employee keys, the date and hour,
 * the file, IP and machine it came from, the schedule id, and the employee's data as JSON, image
 * bytes and nested view model.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Clock;

public partial class NomPonchexViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? empNom;
    /// <summary>
    /// The date and the time are kept apart: the date is a DateOnly, and the hour is a plain string
    /// in Hora.
    /// </summary>
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private string? hora;
    [ObservableProperty] private string? archivo;
    [ObservableProperty] private string? ip;
    [ObservableProperty] private string nombreEquipo;
    [ObservableProperty] private int? idHorario;
    [ObservableProperty] private string? jsonDataEmploye;
    [ObservableProperty] private byte[]? empImagen;
    /// <summary>
    /// Null until it is assigned, so bindings that go through NomEmpleado must allow for a missing
    /// employee.
    /// </summary>
    [ObservableProperty] private NomEmpleadoViewModel? nomEmpleado;
}
