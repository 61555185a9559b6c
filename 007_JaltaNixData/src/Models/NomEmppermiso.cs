/*
 * Records one NomEmppermiso with a PermFechai to PermFechaf date span, optional PermHorai and
 * PermHoraf strings, a type id, and links to its NomTippermiso, company and NomEmpleado.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomEmppermiso
{
    public int IdPermiso { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int IdTipopermiso { get; set; }

    public DateOnly PermFechai { get; set; }

    public DateOnly PermFechaf { get; set; }

    public string? PermHorai { get; set; }

    public string? PermHoraf { get; set; }

    public char PermVacaciones { get; set; }

    public int PerVacano { get; set; }

    public string? PermNota { get; set; }

    public string? PermAutoriza { get; set; }

    /// <summary>
    /// PermTiempohora and PermTiempominuto are strings, not numbers, so any arithmetic on them
    /// needs a parse first.
    /// </summary>
    public string PermTiempohora { get; set; }

    public string PermTiempominuto { get; set; }

    public int DiaPermisos { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomTippermiso IdTipopermisoNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; }
}
