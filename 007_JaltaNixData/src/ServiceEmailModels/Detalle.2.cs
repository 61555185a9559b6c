using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class Detalle
{
    /// <summary>
    /// Part of the composite key, and it must be set before saving. The null! initialiser only
    /// silences nullable warnings.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public int TipoNominaId { get; set; }

    public int TipoNominaSecuencia { get; set; }

    public string EmpCod { get; set; } = null!;

    public decimal Comision { get; set; }

    public string? CuentaBancaria { get; set; }

    public string? DepCodigo { get; set; }

    public decimal DescAfp { get; set; }

    public decimal DescIsr { get; set; }

    public decimal DescPrestamos { get; set; }

    public decimal DescSegMedico { get; set; }

    public decimal DescSfs { get; set; }

    public string? DocumentoNd { get; set; }

    public string? EmpNom { get; set; }

    public decimal EmpSue { get; set; }

    public decimal MontoParaIsr { get; set; }

    public decimal MontoVacaciones { get; set; }

    /// <summary>
    /// Nullable, unlike the other amounts, so a missing vehicle amount reads as null, not 0.
    /// </summary>
    public decimal? MontoVehiculo { get; set; }

    public string? Numcen { get; set; }

    public decimal OtrosDescuentos { get; set; }

    public decimal OtrosIngresos { get; set; }

    public decimal RemuneracionesOtrosAgentes { get; set; }

    public short Vacaciones { get; set; }

    /// <summary>
    /// The three navigations are null until loaded or included; the null! only marks them as
    /// required relationships.
    /// </summary>
    public virtual Encabezado Encabezado { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;

    public virtual TiposNomina TipoNomina { get; set; } = null!;
}
