/*
 * Records the discount applied to an employee's invoice within one payroll type and sequence, with
 * the remaining balance, the invoice date and a nullable flag for manual entry.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class FacturasNomina
{
    public int TipoNominaId { get; set; }

    public int TipoNominaSecuencia { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string FactCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public decimal MontoDescuento { get; set; }

    public decimal MontoBalance { get; set; }

    public string FactNumcen { get; set; } = null!;

    public string FactPagare { get; set; } = null!;

    public DateOnly FactFecha { get; set; }

    public bool? DescuentoManual { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;

    public virtual TiposNomina TipoNomina { get; set; } = null!;

    /// <summary>
    /// Declared after the references but an ordinary scalar column like the rest.
    /// </summary>
    public int Id { get; set; }
}
