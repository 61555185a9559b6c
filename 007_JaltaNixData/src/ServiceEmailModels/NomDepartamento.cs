namespace JaltaNix.Data.ServiceEmailModels;

public partial class NomDepartamento
{
    /// <summary>
    /// Keyed within a company by CiaCodigo and DepCodigo. Id is separate and declared last.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public string DepCodigo { get; set; } = null!;

    public string DepNombre { get; set; } = null!;

    /// <summary>
    /// The Dep* account codes and the Cuenta* account codes are separate nullable columns, and
    /// nothing here sets one from the other.
    /// </summary>
    public string? DepCtasue { get; set; }

    public string? DepCtaext { get; set; }

    public string? DepCtaveh { get; set; }

    /// <summary>
    /// DepStatus is a single-character flag, and its values are not defined in this class.
    /// </summary>
    public char DepStatus { get; set; }

    public string? DepCtaafp { get; set; }

    public string? DepCtaseg { get; set; }

    public string? DepCtaisr { get; set; }

    public string? DepCtacoop { get; set; }

    public string? DepCtafac { get; set; }

    public string? DepCtapres { get; set; }

    public string? DepCtafact { get; set; }

    public string? DepCtaotra { get; set; }

    public string? DepCtaaho { get; set; }

    public string? DepCtasmed { get; set; }

    public string? DepCtainc { get; set; }

    public string? Numcen { get; set; }

    public string? DepSueneto { get; set; }

    public string? DepCtacomision { get; set; }

    public string? CuentaMontoVehiculo { get; set; }

    public string? DepCtahoranocturna { get; set; }

    public string? DepCtaavancesueldo { get; set; }

    public string? CuentaSueldo { get; set; }

    public string? CuentaAfp { get; set; }

    public string? CuentaSfs { get; set; }

    public string? CuentaSeg { get; set; }

    public string? CuentaIsr { get; set; }

    public string? CuentaComision { get; set; }

    public string? CuentaVacaciones { get; set; }

    /// <summary>
    /// Id is a separate column from the company and department codes above.
    /// </summary>
    public int Id { get; set; }
}
