/*
 * Holds one commission entry as bindable properties: ids, company and employee codes, the payroll
 * sequence it belongs to, the amount and notes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class ComisioneViewModel : ObservableObject
{
    [ObservableProperty] private int id;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int tipoSecuencia;
    /// <summary>
    /// A non-nullable decimal, so an entry that was never set holds 0 and not an empty value.
    /// </summary>
    [ObservableProperty] private decimal monto;
    [ObservableProperty] private string? notas;
    [ObservableProperty] private int idComision;
}
