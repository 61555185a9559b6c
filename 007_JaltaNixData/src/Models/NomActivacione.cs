/*
 * Records one NomActivacion entry with Emp-prefixed fields, two optional DateOnly dates, a
 * required FechaRegistro and Usuario, and an optional SisCompania link.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomActivacion
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public char EmpEsta { get; set; }

    public char EmpNest { get; set; }

    public string? EmpNom { get; set; }

    public string? EmpCar { get; set; }

    public string? EmpDep { get; set; }

    public string? EmpNota { get; set; }

    public DateOnly? EmpFec { get; set; }

    public DateOnly? EmpFechaIngreso { get; set; }

    /// <summary>
    /// DateTime rather than DateOnly, so unlike EmpFec and EmpFechaIngreso it keeps the time of
    /// day.
    /// </summary>
    public DateTime FechaRegistro { get; set; }

    public string Usuario { get; set; } = null!;

    public int Id { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }
}
