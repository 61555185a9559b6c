/*
 * Plain data record for a department: company and department codes, a name, a status character, a
 * long run of nullable string code fields and an integer Id. It has no behavior and no reference
 * properties to the other records in this document, so any link to employees goes only through
 * matching code values such as DepCodigo.
 */
namespace JaltaNix.Data.ClockModels;

public class NomDepartamento
{
    public string? CiaCodigo { get; set; }

    public string? DepCodigo { get; set; }

    public string? DepNombre { get; set; }

    /// <summary>
    /// A char, not a nullable type, so an unset status reads as '\0' rather than null.
    /// </summary>
    public char DepStatus { get; set; }

    public string? DepCtasue { get; set; }

    public string? DepCtaext { get; set; }

    public string? DepCtaveh { get; set; }

    public string? DepCtainc { get; set; }

    public string? Numcen { get; set; }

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

    /// <summary>
    /// Besides DepStatus, this is the only field that is not a string; it is 0 until assigned.
    /// </summary>
    public int Id { get; set; }
}
