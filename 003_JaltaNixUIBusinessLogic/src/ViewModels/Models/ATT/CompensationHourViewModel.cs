using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

/// <summary>
/// An hours adjustment of an employee (Tipo tells which kind of hours, TipoHora names it) in the
/// payroll it is paid with.
/// </summary>
public partial class CompensationHourViewModel : ObservableObject
{
    [ObservableProperty] private int id;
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

    /// <summary>
    /// The kinds of hours by Tipo, one table each (nom_horas_normale, _extra, _doble, _nocturna, _feriada).
    /// </summary>
    public static string TipoNombre(int tipo) => tipo switch { 1 => "Normales", 2 => "Extras", 3 => "Dobles", 4 => "Nocturnas", 5 => "Feriadas", _ => "" };
}
