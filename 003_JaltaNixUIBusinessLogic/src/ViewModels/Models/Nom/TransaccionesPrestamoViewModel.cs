using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

/// <summary>
/// A line of an employee's loan statement: a loan ("P"), a payment ("PP") or a blank separator,
/// with the amounts already formatted.
/// </summary>
public partial class TransaccionesPrestamoViewModel : ObservableObject
{
    [ObservableProperty] private string? tipo;
    [ObservableProperty] private string? fecha;
    [ObservableProperty] private string? documento;
    [ObservableProperty] private string? referencia;
    [ObservableProperty] private string? debitos;
    [ObservableProperty] private string? creditos;
    [ObservableProperty] private string? balance;
    [ObservableProperty] private string? notas;
}
