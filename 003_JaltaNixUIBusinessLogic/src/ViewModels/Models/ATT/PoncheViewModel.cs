using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

/// <summary>
/// A punch as the attendance control lists it: Hora as shown, HoraGuardada as stored (the key of
/// its location data), TieneUbicacion when it was taken with a location.
/// </summary>
public partial class PoncheViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? empNom;
    [ObservableProperty] private string? cargo;
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private string? hora;
    [ObservableProperty] private string? horaGuardada;
    [ObservableProperty] private int? idHorario;
    [ObservableProperty] private string? ip;
    [ObservableProperty] private string? nombreEquipo;
    [ObservableProperty] private bool tieneUbicacion;
}
