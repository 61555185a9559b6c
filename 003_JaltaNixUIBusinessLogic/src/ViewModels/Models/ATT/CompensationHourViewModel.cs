using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

/// <summary>
/// An hours adjustment of an employee (Tipo tells which kind of hours, TipoHora names it) in the
/// payroll it is paid with.
/// </summary>
public partial class CompensationHourViewModel : ObservableObject
{
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? codigo;
    [ObservableProperty] private string? nombre;
    [ObservableProperty] private int tipo;
    [ObservableProperty] private string? tipoHora;
    [ObservableProperty] private string? tipoNomina;
    [ObservableProperty] private int secuencia;
    [ObservableProperty] private decimal horas;
    [ObservableProperty] private DateOnly fecha;
    [ObservableProperty] private string? autorizadoPor;
}
