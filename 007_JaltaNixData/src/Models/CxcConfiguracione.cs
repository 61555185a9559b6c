/*
 * Holds one set of settings per company code: mostly short and bool flags, plus string account and
 * type codes, with a reference to the owning SisCompania. The class has no logic, so every value
 * is only stored and read.
 */
namespace JaltaNix.Data.Models;

public class CxcConfiguracione
{
    /// <summary>
    /// This property is non-nullable but starts as null!, so a newly built instance still holds
    /// null here until it is assigned. The same holds for every string below that ends in null!.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public short RecibosIngresos { get; set; }

    public short RecibosOtrosCobros { get; set; }

    public short RecibosAdelantos { get; set; }

    public short CobrosFuturos { get; set; }

    public short EgresosCaja { get; set; }

    public short NotasDebito { get; set; }

    public short NotasCredito { get; set; }

    public short FacturasFisicas { get; set; }

    public short ConfEntrada { get; set; }

    public short FormatoEntrada { get; set; }

    public short TranscntRecibosingreso { get; set; }

    public short TranscntFacturas { get; set; }

    public short TranscntNotasdebito { get; set; }

    public short TranscntNotascredito { get; set; }

    public short TranscntEgresos { get; set; }

    /// <summary>
    /// The neighbouring Transcnt values are short, but this one is bool, so it can hold only true
    /// or false.
    /// </summary>
    public bool TranscntAnticipos { get; set; }

    public string? CtaComisionckdevueltos { get; set; }

    /// <summary>
    /// A nullable bool has three states. Null is distinct from false, so checks must handle all
    /// three.
    /// </summary>
    public bool? DatacreditoDetallado { get; set; }

    public string? TipondAplicarcargos { get; set; }

    public bool PermiteModificarMontoNcDev { get; set; }

    public string? TipoComprobantePrestamo { get; set; }

    public string? TipoEgresoPrestamo { get; set; }

    public string? TipondIntereses { get; set; }

    public bool? UsarMismaFechaRibancoDep { get; set; }

    public string Tiptracntrinormales { get; set; } = null!;

    public string Tiptracntanticipos { get; set; } = null!;

    public string Tiptracntapartados { get; set; } = null!;

    public string Tiptracntndebitos { get; set; } = null!;

    public string Tiptracntncreditos { get; set; } = null!;

    public string Tiptracntapartcancelados { get; set; } = null!;

    public string Ctaingaptcancelados { get; set; } = null!;

    public string Contctaingaptcancelados { get; set; } = null!;

    public string Tiptracntegresos { get; set; } = null!;

    public string Tiptracntbonoscancelados { get; set; } = null!;

    public string Ctaingbonoscancelados { get; set; } = null!;

    public int DiasIntimacionPago { get; set; }

    public bool SetChkComprobanteBancarioObligatorio { get; set; }

    public bool? ComprobanteBancarioUnico { get; set; }

    public string CtaRetenciongubernamental { get; set; } = null!;

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
