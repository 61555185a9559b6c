using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomLiquidacionViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private DateOnly? fecLiq;
    [ObservableProperty] private string? causa;
    [ObservableProperty] private int serialId;
    [ObservableProperty] private decimal totalFactura;
    [ObservableProperty] private decimal totalAvance;
    [ObservableProperty] private string? nombreEmpleado;
    [ObservableProperty] private int diasVacaciones;
    [ObservableProperty] private int liqAnio;
}
