/*
 * Holds one NomDepartamento with a required DepCodigo and DepNombre, a char DepStatus, an int Id
 * and many optional strings, most named with a DepCta or Cuenta prefix.
 */
namespace JaltaNix.Data.Models;

public partial class NomDepartamento
{
    public string? CiaCodigo { get; set; }

    public string DepCodigo { get; set; } = null!;

    public string DepNombre { get; set; } = null!;

    /// <summary>
    /// A char value type, so a new instance holds char zero here rather than null until it is set.
    /// </summary>
    public char DepStatus { get; set; }

    /// <summary>
    /// The DepCta strings and the Cuenta strings below are separate properties; nothing in this
    /// class copies one into another.
    /// </summary>
    public string? DepCtasue { get; set; }

    public string? DepCtaafp { get; set; }

    public string? DepCtaseg { get; set; }

    public string? DepCtaisr { get; set; }

    public string? DepCtacoop { get; set; }

    public string? DepCtafac { get; set; }

    public string? DepCtapres { get; set; }

    public string? DepCtafact { get; set; }

    public string? DepCtaotra { get; set; }

    public string? DepCtaext { get; set; }

    public string? DepCtaveh { get; set; }

    public string? DepCtaaho { get; set; }

    public string? DepCtasmed { get; set; }

    public string? DepCtainc { get; set; }

    public string? Numcen { get; set; }

    public string? DepCtahoranocturna { get; set; }

    public string? DepCtaavancesueldo { get; set; }

    public string? DepSueneto { get; set; }

    public string? CuentaSueldo { get; set; }

    public string? CuentaAfp { get; set; }

    public string? CuentaSfs { get; set; }

    public string? CuentaSeg { get; set; }

    public string? CuentaIsr { get; set; }

    public string? CuentaComision { get; set; }

    public string? CuentaVacaciones { get; set; }

    public string? DepCtacomision { get; set; }

    public string? CuentaMontoVehiculo { get; set; }

    public string? Numaux { get; set; }

    /// <summary>
    /// Plain int, so it is 0 on a new instance until assigned.
    /// </summary>
    public int Id { get; set; }
}
