using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class Detalle
{
    /// <summary>
    /// Company code and pay-run type are the columns shared with the header and the pay-run type.
    /// Part of the composite key, and it must be set before saving. The null! initialiser only
    /// silences nullable warnings.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public int TipoNominaId { get; set; }

    public int TipoNominaSecuencia { get; set; }

    public string EmpCod { get; set; } = null!;

    public string? EmpNom { get; set; }

    public string? DepCodigo { get; set; }

    public string? Numcen { get; set; }

    /// <summary>
    /// EmpSue is a copy taken when the run was built, so it stays separate from the employee's
    /// current NomEmpleado.EmpSue.
    /// </summary>
    public decimal EmpSue { get; set; }

    public decimal DescAfp { get; set; }

    public decimal DescSfs { get; set; }

    public decimal DescIsr { get; set; }

    public decimal DescSegMedico { get; set; }

    public decimal OtrosIngresos { get; set; }

    public decimal OtrosDescuentos { get; set; }

    public decimal MontoParaIsr { get; set; }

    public decimal DescPrestamos { get; set; }

    public decimal Comision { get; set; }

    public decimal MontoVacaciones { get; set; }

    /// <summary>
    /// Vacaciones is a short count, and MontoVacaciones holds the money value that goes with it.
    /// </summary>
    public short Vacaciones { get; set; }

    /// <summary>
    /// MontoVehiculo is the only amount here that can be null, so sums over it need a null default.
    /// Nullable, unlike the other amounts, so a missing vehicle amount reads as null, not 0.
    /// </summary>
    public decimal? MontoVehiculo { get; set; }

    public decimal RemuneracionesOtrosAgentes { get; set; }

    public string? DocumentoNd { get; set; }

    public string? CuentaBancaria { get; set; }

    /// <summary>
    /// Required navigation: every row must belong to a run header.
    /// The three navigations are null until loaded or included; the null! only marks them as
    /// required relationships.
    /// </summary>
    public virtual Encabezado Encabezado { get; set; } = null!;

    /// <summary>
    /// Optional link: an EmpCod with no matching employee still loads, and this stays null.
    /// </summary>
    public virtual NomEmpleado NomEmpleado { get; set; } = null!;

    public virtual TiposNomina TipoNomina { get; set; } = null!;
}
