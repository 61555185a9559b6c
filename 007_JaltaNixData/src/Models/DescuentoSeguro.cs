/*
 * Holds per-employee amounts for a company, keyed by CiaCodigo and EmpCod, with a DateAdd
 * timestamp. It has required SisCompania and NomEmpleado references, both of which are null on a
 * new instance until set.
 */
using System;

namespace JaltaNix.Data.Models;

public class DescuentoSeguro
{
    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public decimal SegMedico { get; set; }

    public decimal SegVida { get; set; }

    public decimal SegDependiente { get; set; }

    public decimal SegComplementario { get; set; }

    public short SegAplicar { get; set; }

    public DateTime DateAdd { get; set; }

    public int Id { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;
}
