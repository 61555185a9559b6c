using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class NomDepartamento
{
    /// <summary>
    /// Keyed within a company by CiaCodigo and DepCodigo. Id is separate and declared last.
    /// Read back space-padded to 4 characters, because the column is fixed length.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public string DepCodigo { get; set; } = null!;

    public string DepNombre { get; set; } = null!;

    /// <summary>
    /// The Dep* account codes and the Cuenta* account codes are separate nullable columns, and
    /// nothing here sets one from the other.
    /// </summary>
    public string DepCtasue { get; set; } = null!;

    public string DepCtaext { get; set; } = null!;

    public string DepCtaveh { get; set; } = null!;

    /// <summary>
    /// DepStatus is a single-character flag, and its values are not defined in this class.
    /// Single-character status; '\0' on insert leaves the database default in place.
    /// </summary>
    public char DepStatus { get; set; }

    public string DepCtaafp { get; set; } = null!;

    public string DepCtaseg { get; set; } = null!;

    public string DepCtaisr { get; set; } = null!;

    public string DepCtacoop { get; set; } = null!;

    public string DepCtafac { get; set; } = null!;

    public string DepCtapres { get; set; } = null!;

    public string DepCtafact { get; set; } = null!;

    public string DepCtaotra { get; set; } = null!;

    public string DepCtaaho { get; set; } = null!;

    public string DepCtasmed { get; set; } = null!;

    public string DepCtainc { get; set; } = null!;

    public string? Numcen { get; set; }

    public string DepSueneto { get; set; } = null!;

    public string DepCtacomision { get; set; } = null!;

    public string CuentaMontoVehiculo { get; set; } = null!;

    /// <summary>
    /// Cuenta Contable de Horas Nocturnas
    /// </summary>
    public string DepCtahoranocturna { get; set; } = null!;

    /// <summary>
    /// Cuenta contable de avance a sueldo.
    /// </summary>
    public string DepCtaavancesueldo { get; set; } = null!;

    public string CuentaSueldo { get; set; } = null!;

    public string CuentaAfp { get; set; } = null!;

    public string CuentaSfs { get; set; } = null!;

    public string CuentaSeg { get; set; } = null!;

    public string CuentaIsr { get; set; } = null!;

    /// <summary>
    /// cuenta contable departamento
    /// </summary>
    public string CuentaComision { get; set; } = null!;

    /// <summary>
    /// Cuenta vacaciones por departamentos
    /// </summary>
    public string CuentaVacaciones { get; set; } = null!;

    /// <summary>
    /// Id is a separate column from the company and department codes above.
    /// Database-generated and unique, but not the entity key.
    /// </summary>
    public int Id { get; set; }
}
