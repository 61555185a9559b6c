namespace JaltaNix.Data.ServiceEmailModels;

public partial class TiposNomina
{
    /// <summary>
    /// Defines a pay-run type for each company, and both run headers and detail rows refer to it.
    /// </summary>
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public int TipoSecuencia { get; set; }

    public string? TipoCodigo { get; set; }

    public string? TipoDescripcion { get; set; }

    /// <summary>
    /// TipoFrecuencia and TipoDiasFrecuencia are plain ints. The values they may take are not
    /// limited here.
    /// </summary>
    public int TipoFrecuencia { get; set; }

    public int TipoDiasFrecuencia { get; set; }

    public int TipoRedondea { get; set; }

    /// <summary>
    /// The Tipo* retention fields and the Configuracion* fields are int switches, not bools, so
    /// each may hold more than two states.
    /// </summary>
    public int TipoRetensiones { get; set; }

    public int TipoAfp { get; set; }

    public int TipoTss { get; set; }

    public int TipoIsr { get; set; }

    public int TipoSegmed { get; set; }

    /// <summary>
    /// TipoEstado is one character, while Status is a separate bool. The two are not kept in step.
    /// </summary>
    public char TipoEstado { get; set; }

    public short TipoAperturar { get; set; }

    public short TipoDoblesueldo { get; set; }

    public string? CuentaSueldo { get; set; }

    public string? CuentaAfp { get; set; }

    public string? CuentaSfs { get; set; }

    public string? CuentaSeg { get; set; }

    public string? CuentaIsr { get; set; }

    /// <summary>
    /// Nullable: there can be no vehicle payment frequency at all.
    /// </summary>
    public int? FrecuenciaPagoVehiculo { get; set; }

    public int ControlSegDependienteIsr { get; set; }

    public short SetMontoVehiculoTss { get; set; }

    public int NominaComision { get; set; }

    public int FechaFinalDefinidaUsuario { get; set; }

    public int ConfiguracionRetenerTss { get; set; }

    public int ConfigurarRetenerIsr { get; set; }

    public string? Notas { get; set; }

    public bool UsarFechaPagoRetenciones { get; set; }

    public string? IdentificadorTss { get; set; }

    public bool NominaBonificacion { get; set; }

    public bool Status { get; set; }

    /// <summary>
    /// Collections start out empty so that callers can add to them without checking for null.
    /// </summary>
    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    public virtual ICollection<Encabezado> Encabezados { get; set; } = new List<Encabezado>();
}
