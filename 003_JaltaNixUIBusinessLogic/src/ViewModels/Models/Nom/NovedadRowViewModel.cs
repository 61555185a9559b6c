using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

/// <summary>
/// One line of an employee's news report: an income, discount, absence, leave, loan, ... with its
/// amount or days/hours.
/// </summary>
public partial class NovedadRowViewModel : ObservableObject
{
    [ObservableProperty] private string? tipo;
    [ObservableProperty] private string? concepto;
    [ObservableProperty] private DateOnly? fecha;
    [ObservableProperty] private decimal? monto;
    [ObservableProperty] private decimal? diaHora;
    [ObservableProperty] private string? estado;
    [ObservableProperty] private string? observaciones;
}
