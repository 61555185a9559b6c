/*
 * A salary-change entry that pairs the current and new amounts with a date, reason, time and user
 * strings. It derives from ObservableObject rather than ValidatableModel and has no validation
 * attributes, so only change notification is generated.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomEmpSueldoViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private DateOnly empsFecha;
    [ObservableProperty] private decimal empsActual;
    [ObservableProperty] private decimal empsNuevo;
    [ObservableProperty] private string? empsMotivo;
    [ObservableProperty] private string? empsHora;
    [ObservableProperty] private string? empsAutorizado;
    [ObservableProperty] private string? empsUsuario;
    [ObservableProperty] private int id;
}
