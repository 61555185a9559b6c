/*
 * Holds one dated record for a company and employee, with a decimal amount and balance, several
 * optional text codes and an optional integer Origen.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class PrestamosPago
{
    public int PagoId { get; set; }

    public string? CiaCodigo { get; set; }

    public string? PreDoc { get; set; }

    public string? PagoCodigo { get; set; }

    public string? EmpCod { get; set; }

    public string? Caja { get; set; }

    public string? Cajero { get; set; }

    /// <summary>
    /// DateOnly keeps no time of day.
    /// </summary>
    public DateOnly PagoFecha { get; set; }

    public string? PagoNota { get; set; }

    public decimal PagoMonto { get; set; }

    /// <summary>
    /// Decimal, not double, so the amounts keep exact base-ten digits.
    /// </summary>
    public decimal PagoBalance { get; set; }

    public string? NumeroReciboOc { get; set; }

    public string? Numcen { get; set; }

    public int? Origen { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
