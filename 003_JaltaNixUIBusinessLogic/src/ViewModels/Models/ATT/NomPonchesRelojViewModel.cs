/*
 * Bindable daily tally of clock punches for one employee: for each kind of hours (normal, extra,
 * double, night, holiday) a quantity and an amount, plus the total punched hours.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;

public partial class NomPonchesRelojViewModel : ObservableObject
{
    [ObservableProperty] private int? cantHorasNormales;
    [ObservableProperty] private decimal? montoHorasNormales;
    [ObservableProperty] private int? cantHorasExtras;
    [ObservableProperty] private decimal? montoHorasExtras;
    [ObservableProperty] private DateTime fechaPonche;
    [ObservableProperty] private int cantHorasDobles;
    [ObservableProperty] private decimal montoHorasDobles;
    /// <summary>
    /// Quantity types differ by kind: normal, extra and double hours are whole numbers, while night
    /// and holiday hours are decimals.
    /// </summary>
    [ObservableProperty] private decimal cantHorasNocturnas;
    [ObservableProperty] private decimal montoHorasNocturnas;
    [ObservableProperty] private decimal? cantHorasFestivas;
    [ObservableProperty] private decimal? montoHorasFestivas;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int cantHorasPonche;
}
