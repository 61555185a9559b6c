/*
 * Represents one employee's line in a payroll run: salary, each deduction, other income and
 * discounts, the amount used for Isr, loans, commission and vacations, all as decimals, plus the
 * bank account and references to the company, payroll header, employee and payroll type. Only data
 * lives here; nothing is computed.
 */
namespace JaltaNix.Data.Models;

public partial class Detalle
{
    public int TipoNominaId { get; set; }

    public int TipoNominaSecuencia { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public string EmpNom { get; set; } = null!;

    public string DepCodigo { get; set; } = null!;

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

    public short Vacaciones { get; set; }

    public string Numcen { get; set; } = null!;

    public string DocumentoNd { get; set; } = null!;

    /// <summary>
    /// The only nullable amount in the row, so a missing value stays null rather than zero and any
    /// sum over it must handle that.
    /// </summary>
    public decimal? MontoVehiculo { get; set; }

    public decimal RemuneracionesOtrosAgentes { get; set; }

    public string CuentaBancaria { get; set; } = null!;

    public decimal SueldoSalario13 { get; set; }

    /// <summary>
    /// The null! initializers only silence nullable warnings; each reference stays null until
    /// assigned or loaded.
    /// </summary>
    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Encabezado Encabezado { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;

    public virtual TiposNomina TipoNomina { get; set; } = null!;
}
