/*
 * A liquidation sheet for one employee: the reason, dates, salary bases, day counts and amounts
 * per concept, deductions and totals. All are observable properties without validation attributes.
 * Nothing in the class computes a value, so every amount, the totals included, is whatever the
 * caller assigns.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;

public partial class NomLiquidacionViewModel : ObservableObject
{
    [ObservableProperty] private string? ciaCodigo;
    [ObservableProperty] private string? empCod;
    /// <summary>
    /// Nullable, so an unset liquidation date reads null rather than DateOnly.MinValue; fecTrab
    /// below behaves the same.
    /// </summary>
    [ObservableProperty] private DateOnly? fecLiq;
    [ObservableProperty] private string? causa;
    [ObservableProperty] private int serialId;
    [ObservableProperty] private decimal totalFactura;
    [ObservableProperty] private decimal totalAvance;
    [ObservableProperty] private string? nombreEmpleado;
    [ObservableProperty] private int diasVacaciones;
    [ObservableProperty] private int liqAnio;
    [ObservableProperty] private int idRazon;
    [ObservableProperty] private decimal sueMes;
    [ObservableProperty] private decimal salarioPromedioDiario;
    [ObservableProperty] private DateOnly? fecTrab;
    [ObservableProperty] private decimal diasTrabajadosLiquidacion;
    [ObservableProperty] private decimal suePen;
    /// <summary>
    /// This flag starts as 'N' rather than the char default '\0'; so do cesantiaSn, vacacionesSn,
    /// regaliaSn, bonoSn and valoresManuales.
    /// </summary>
    [ObservableProperty] private char preavisoSn = 'N';
    [ObservableProperty] private decimal diasPreaviso;
    [ObservableProperty] private decimal montoPreaviso;
    [ObservableProperty] private char cesantiaSn = 'N';
    [ObservableProperty] private decimal diasCesan;
    [ObservableProperty] private decimal montoCesantia;
    [ObservableProperty] private char vacacionesSn = 'N';
    [ObservableProperty] private decimal diasVaca;
    [ObservableProperty] private decimal montoVaca;
    [ObservableProperty] private char regaliaSn = 'N';
    /// <summary>
    /// regaliaDias is an int while the other day counts per concept are decimals, so only it cannot
    /// hold a fraction.
    /// </summary>
    [ObservableProperty] private int regaliaDias;
    [ObservableProperty] private decimal montoRegalia;
    [ObservableProperty] private char bonoSn = 'N';
    [ObservableProperty] private char valoresManuales = 'N';
    [ObservableProperty] private decimal montoBono;
    [ObservableProperty] private decimal otrosA;
    [ObservableProperty] private decimal completivo;
    [ObservableProperty] private decimal totalA;
    [ObservableProperty] private decimal avanceSal;
    [ObservableProperty] private decimal segSoc;
    [ObservableProperty] private decimal isr;
    [ObservableProperty] private decimal coop;
    [ObservableProperty] private decimal infotep;
    [ObservableProperty] private decimal otrosB;
    [ObservableProperty] private decimal totalB;
    /// <summary>
    /// totalC is not derived from totalA and totalB here; it keeps its assigned value, starting at
    /// 0.
    /// </summary>
    [ObservableProperty] private decimal totalC;
    [ObservableProperty] private string? documentosAfectados;
    [ObservableProperty] private string? notas;
}
