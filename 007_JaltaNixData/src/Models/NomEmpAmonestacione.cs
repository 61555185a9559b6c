/*
 * Records one NomEmpAmonestacione for an EmpCod with a DateOnly date, optional notes, and required
 * links to its NomTipoAmonestacion and NomEmpleado.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomEmpAmonestacione
{
    public int IdAmonestacion { get; set; }

    public string? CiaCodigo { get; set; }

    public string EmpCod { get; set; } = null!;

    public int IdTipoAmonestacion { get; set; }

    public DateOnly AmoFecha { get; set; }

    public string? AmoNota { get; set; }

    public string? AmoNotificada { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    /// <summary>
    /// The null! initializer only silences nullable warnings, so this stays null until loaded or
    /// assigned.
    /// </summary>
    public virtual NomTipoAmonestacion IdTipoAmonestacionNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;
}
