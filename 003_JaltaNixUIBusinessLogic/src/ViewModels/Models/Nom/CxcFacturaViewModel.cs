/*
 * Combines an invoice's own fields (type, code, note, balance, date) with the fields of its
 * payroll deduction row below, so one object can fill a grid of invoices deducted in a payroll.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;

public partial class CxcFacturaViewModel : ObservableObject
{
    [ObservableProperty] private string ciaCodigo;
    [ObservableProperty] private string factTipo;
    [ObservableProperty] private string factCodigo;
    [ObservableProperty] private string factPagare;
    /// <summary>
    /// The invoice's own balance, which is kept apart from MontoBalance in the deduction row below.
    /// </summary>
    [ObservableProperty] private decimal factBalance;
    [ObservableProperty] private DateOnly? factFecha;

    // The FacturasNomina row: this invoice's deduction in a payroll.
    [ObservableProperty] private int id;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private int tipoNominaId;
    [ObservableProperty] private int tipoNominaSecuencia;
    [ObservableProperty] private decimal montoDescuento;
    [ObservableProperty] private decimal montoBalance;
    [ObservableProperty] private string? factNumcen;
    /// <summary>
    /// Nullable, so null means not recorded, which differs from false.
    /// </summary>
    [ObservableProperty] private bool? descuentoManual;
}
