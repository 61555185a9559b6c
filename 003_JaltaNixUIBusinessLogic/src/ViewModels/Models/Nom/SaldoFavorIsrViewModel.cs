/*
 * Holds an employee's ISR balance in their favour for one year, with its id and amount, as
 * bindable properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class SaldoFavorIsrViewModel : ObservableObject
{
    [ObservableProperty] private int idIsrSaldoFavor;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    /// <summary>
    /// The year is kept as text and not as a number.
    /// </summary>
    [ObservableProperty] private string? ano;
    [ObservableProperty] private decimal montoIsrFavor;
}
