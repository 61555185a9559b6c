using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomSolicitudVacacioneViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private decimal dias;
    [ObservableProperty] private DateOnly fechaInicial;
    [ObservableProperty] private DateOnly fechaFinal;
    [ObservableProperty] private DateOnly fechaAdd;
    [ObservableProperty] private char vacTrabaja;
    [ObservableProperty] private char solEstado;
    [ObservableProperty] private string? autorizado;
    [ObservableProperty] private string? ano;
    [ObservableProperty] private string? solNota;
    [ObservableProperty] private string? solObservacion;
    [ObservableProperty] private int solVacaId;
}
