/*
 * Holds one record for a company code and employee code, with an integer year, two DateOnly
 * values, a decimal count and optional links to SisCompania, NomEmpleado and
 * NomSolicitudVacacione.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomVacacione
{
    public int IdVacaciones { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public string? DepCodigo { get; set; }

    public int VacFanio { get; set; }

    public DateOnly VacFsalida { get; set; }

    public DateOnly VacFretorno { get; set; }

    /// <summary>
    /// Decimal, so a fractional count such as 0.5 can be stored.
    /// </summary>
    public decimal VacDias { get; set; }

    /// <summary>
    /// Nullable, so a record can exist with no SolVaca linked.
    /// </summary>
    public int? SolVacaId { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }

    public virtual NomSolicitudVacacione? SolVaca { get; set; }
}
