/*
 * Collects Configuracione settings under EmpSecuencia and CiaCodigo: working days, overtime and
 * holiday percentages, social security and Isr rules, bank note options and night-hour bounds.
 * Many int codes sit beside a matching reference, such as TipoNomina with TipoNominaNavigation,
 * pointing to TiposNomina, TiposIngreso and TiposDescuento records. Cntretip, Cntsoltip and
 * CuentaContableVacacionesNavigation link to accounting records, and Cntsoltip's Configuraciones
 * collection is the other side of the Cntsoltip link.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Configuracione
{
    public int EmpSecuencia { get; set; }

    public decimal MaxDenominacion { get; set; }

    /// <summary>
    /// AvisoXCumpleanos, SabadoLaboral, DomingoLaboral and the other short fields are stored as
    /// numbers, not bools, so code must compare their values rather than test them for truth.
    /// </summary>
    public short AvisoXCumpleanos { get; set; }

    public short SabadoLaboral { get; set; }

    public short DomingoLaboral { get; set; }

    public int CantDiasOcio { get; set; }

    public short PagarVacaciones { get; set; }

    public short MostrarEmpleadoVacaciones { get; set; }

    public short AvisoXVacaciones { get; set; }

    public decimal DiasSalarioDiario { get; set; }

    public decimal HorasSalarioHoras { get; set; }

    /// <summary>
    /// The Porciento fields are plain decimals with no range check here, so whether 50 or 0.5 means
    /// half is left to the code that reads them.
    /// </summary>
    public decimal PorcientoHorasExtras { get; set; }

    public decimal PorcientoHorasNocturnas { get; set; }

    public decimal PorcientoHorasExtraordinarias { get; set; }

    public decimal PorcientoDiasFeriados { get; set; }

    public short EntradaContable { get; set; }

    public string? TipoEntrada { get; set; }

    public int TipoNomina { get; set; }

    public decimal SalarioCotizable { get; set; }

    public int CantidadSalarioCotizable { get; set; }

    public int RetenerTss { get; set; }

    public int TipoIngresoDiasFeriados { get; set; }

    public bool TransferirNominacntCierre { get; set; }

    /// <summary>
    /// Nullable, unlike the other Porciento fields, so a missing rate reads as null and should not
    /// be taken as zero without a choice by the caller.
    /// </summary>
    public decimal? PorcientoRetencionTssExtranjeros { get; set; }

    public string? CiaCodigo { get; set; }

    /// <summary>
    /// S -&gt; Sueldo fijo
    /// E -&gt; Sueldo especial
    /// </summary>
    public int? TipoIngresoHorasNormales { get; set; }

    /// <summary>
    /// S -&gt; Sueldo fijo
    /// E -&gt; Sueldo especial
    /// </summary>
    public int? TipoIngresoHorasExtras { get; set; }

    /// <summary>
    /// S -&gt; Sueldo fijo
    /// E -&gt; Sueldo especial
    /// </summary>
    public int? TipoDescuentoSeguroSocial { get; set; }

    /// <summary>
    /// S -&gt; Sueldo fijo
    /// E -&gt; Sueldo especial
    /// </summary>
    public int? TipoIngresoComision { get; set; }

    public bool SecuenciaEmpleadoManual { get; set; }

    public string? TipoSolicitudCk { get; set; }

    public int ManejaPonche { get; set; }

    public int ManejaHorasExtras { get; set; }

    public string? NotaCredito { get; set; }

    public bool GenerarNdBanco { get; set; }

    public short FormatoNdBanco { get; set; }

    /// <summary>
    /// S -&gt; Sueldo fijo
    /// E -&gt; Sueldo especial
    /// </summary>
    public int? TipoIngresoHorasNocturnas { get; set; }

    /// <summary>
    /// 1: Mostrar Horas Normales, 2: Mostrar En Horas Dobles, 3: Mostrar Ambas, 4: No Se Muestra
    /// </summary>
    public int? Mostrarhorasen { get; set; }

    /// <summary>
    /// S -&gt; Sueldo fijo
    /// E -&gt; Sueldo especial
    /// </summary>
    public int TipoIngresoHorasDoble { get; set; }

    public int MostraPrecioHoras { get; set; }

    public string? VolanteMetodo { get; set; }

    /// <summary>
    /// InicioHorasNocturnas and FinHorasNocturnas are text, so callers must parse them into times;
    /// this type enforces no format.
    /// </summary>
    public string? InicioHorasNocturnas { get; set; }

    public string? FinHorasNocturnas { get; set; }

    public decimal PorcientoInfotep { get; set; }

    /// <summary>
    /// Holds the account as text, while CuentaContableVacacionesNavigation is the Cntrecue
    /// reference kept beside it.
    /// </summary>
    public string? CuentaContableVacaciones { get; set; }

    public string? TipoRopagodirectoprestamo { get; set; }

    /// <summary>
    /// Like TipoIngresoHorasDoble and TipoIngresoDiasFeriados, this is a plain int that defaults to
    /// 0, while its Navigation reference is nullable.
    /// </summary>
    public int TipoDescuentoLicenciaHosp { get; set; }

    public int ConfDescuentoIsr { get; set; }

    public int ChkMetodoVacaciones { get; set; }

    /// <summary>
    /// Two separate minimum salary amounts, one for Afp and one for Sfs, and both are 0 on a new
    /// instance.
    /// </summary>
    public decimal MontoSalarioMinCotAfp { get; set; }

    public decimal MontoSalarioMinCotSfs { get; set; }

    public bool SetBonoVacacional { get; set; }

    public bool SetMostrarOpcionesLiquidacionEmpleado { get; set; }

    public bool SetDescuentoIsrFijo { get; set; }

    public int SetFechaArchivoAutodeterminacion { get; set; }

    public int? TipoNominaBonificacion { get; set; }

    public int? TipoIngresoBonificacion { get; set; }

    public bool CompletarHorasNormales { get; set; }

    public bool CalcularSemanasConDecimales { get; set; }

    public bool AfectaCaja { get; set; }

    public bool? IndicarManualmenteDiasLibres { get; set; }

    public bool? ConfirmarHorasExtras { get; set; }

    /// <summary>
    /// Optional code, while RetenerInfoted below is a required bool that starts false.
    /// </summary>
    public int? TipoDescuentoInfoted { get; set; }

    public bool RetenerInfoted { get; set; }

    /// <summary>
    /// Single optional references, each null on a new instance until it is loaded or assigned.
    /// </summary>
    public virtual Cntretip? Cntretip { get; set; }

    public virtual Cntsoltip? Cntsoltip { get; set; }

    public virtual Cntrecue? CuentaContableVacacionesNavigation { get; set; }

    public virtual ICollection<NomDiasLaborable> NomDiasLaborables { get; set; } = new List<NomDiasLaborable>();

    public virtual TiposDescuento? TipoDescuentoInfotedNavigation { get; set; }

    public virtual TiposDescuento? TipoDescuentoLicenciaHospNavigation { get; set; }

    public virtual TiposDescuento? TipoDescuentoSeguroSocialNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoBonificacionNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoComisionNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoDiasFeriadosNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoHorasDobleNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoHorasExtrasNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoHorasNocturnasNavigation { get; set; }

    public virtual TiposIngreso? TipoIngresoHorasNormalesNavigation { get; set; }

    public virtual TiposNomina? TipoNominaNavigation { get; set; }

    public virtual TiposNomina? TipoNominaBonificacionNavigation { get; set; }
}
