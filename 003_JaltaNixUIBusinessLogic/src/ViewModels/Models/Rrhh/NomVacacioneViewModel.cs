/*
 * A vacation payment record: employee and department codes, year, departure and return dates, days
 * and pay date. It also holds the daily salary, the amount, deductions, retentions and the total.
 * It derives from ObservableObject and carries no validation.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomVacacioneViewModel : ObservableObject
{
    [ObservableProperty] private int idVacaciones;
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    [ObservableProperty] private string? depCodigo;
    [ObservableProperty] private int vacFanio;
    [ObservableProperty] private DateOnly vacFsalida;
    [ObservableProperty] private DateOnly vacFretorno;
    [ObservableProperty] private decimal vacDias;
    /// <summary>
    /// A nullable link to a vacation request; it is null when the record has no request id.
    /// </summary>
    [ObservableProperty] private int? solVacaId;
    [ObservableProperty] private string? ano;
    [ObservableProperty] private DateOnly? fecDesde;
    [ObservableProperty] private DateOnly? fecHasta;
    [ObservableProperty] private decimal dias;
    [ObservableProperty] private DateOnly? fecPago;
    [ObservableProperty] private decimal sDiario;
    [ObservableProperty] private decimal monto;
    /// <summary>
    /// descAfp and descSfs are nullable, while the two retentions and the total are plain decimals
    /// that start at 0.
    /// </summary>
    [ObservableProperty] private decimal? descAfp;
    [ObservableProperty] private decimal? descSfs;
    [ObservableProperty] private decimal retencionPercapita;
    [ObservableProperty] private decimal retencionIsr;
    /// <summary>
    /// Stored as assigned; no member here computes it from monto and the deductions.
    /// </summary>
    [ObservableProperty] private decimal total;
    [ObservableProperty] private char empVac;
}
