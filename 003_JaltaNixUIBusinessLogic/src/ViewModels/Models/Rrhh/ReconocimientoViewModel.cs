/*
 * Records the recognition of an employee for a motive on a date, with an optional note and
 * navigation view models for the motive and the employee. It derives from ObservableObject, so no
 * validation attributes apply.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class ReconocimientoViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int idMotivo;
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private string? nota;
    [ObservableProperty] private MotivoViewModel? idMotivoNavigation;
    [ObservableProperty] private NomEmpleadoViewModel? nomEmpleado;
}
