/*
 * Configures a payroll type for a company through integer settings for sequence, frequency,
 * rounding and withholding of AFP, TSS, ISR and medical insurance, plus short and bool switches,
 * the accounts used to post each amount, and TSS identifiers. Commissions, detail and header rows,
 * payroll invoices and configuration rows reference it. Configuration rows do so through two
 * separate keys.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class TiposNomina
{
    public int Id { get; set; }

    public int TipoSecuencia { get; set; }

    public int TipoFrecuencia { get; set; }

    public int TipoDiasFrecuencia { get; set; }

    public int TipoRedondea { get; set; }

    public int TipoRetensiones { get; set; }

    public int TipoAfp { get; set; }

    public int TipoTss { get; set; }

    public int TipoIsr { get; set; }

    public int TipoSegmed { get; set; }

    /// <summary>
    /// TipoEstado is a char while Status below is a bool; the two are stored independently, and
    /// nothing here keeps them in step.
    /// </summary>
    public char TipoEstado { get; set; }

    public short TipoAperturar { get; set; }

    public short TipoDoblesueldo { get; set; }

    /// <summary>
    /// This is the only nullable integer setting, so a type may carry no vehicle payment frequency
    /// at all.
    /// </summary>
    public int? FrecuenciaPagoVehiculo { get; set; }

    /// <summary>
    /// Switches such as this one are plain ints rather than bools, so any number can be stored, and
    /// nothing here fixes what each value means.
    /// </summary>
    public int ControlSegDependienteIsr { get; set; }

    public short SetMontoVehiculoTss { get; set; }

    public int NominaComision { get; set; }

    public int FechaFinalDefinidaUsuario { get; set; }

    public int ConfiguracionRetenerTss { get; set; }

    public int ConfigurarRetenerIsr { get; set; }

    public string? Notas { get; set; }

    public bool UsarFechaPagoRetenciones { get; set; }

    public bool NominaBonificacion { get; set; }

    public bool Status { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string TipoCodigo { get; set; } = null!;

    public string TipoDescripcion { get; set; } = null!;

    public string CuentaSueldo { get; set; } = null!;

    public string CuentaAfp { get; set; } = null!;

    public string CuentaSfs { get; set; } = null!;

    public string CuentaSeg { get; set; } = null!;

    public string CuentaIsr { get; set; } = null!;

    public string IdentificadorTss { get; set; } = null!;

    public string IndetificadorTssSalarioMinimo { get; set; } = null!;

    public virtual ICollection<Comisione> Comisiones { get; set; } = new List<Comisione>();

    /// <summary>
    /// Configuration rows reference a payroll type through two different keys, one for bonus
    /// payroll and one general, so there are two collections.
    /// </summary>
    public virtual ICollection<Configuracione> ConfiguracioneTipoNominaBonificacionNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Configuracione> ConfiguracioneTipoNominaNavigations { get; set; } = new List<Configuracione>();

    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    public virtual ICollection<Encabezado> Encabezados { get; set; } = new List<Encabezado>();

    public virtual ICollection<FacturasNomina> FacturasNominas { get; set; } = new List<FacturasNomina>();
}
