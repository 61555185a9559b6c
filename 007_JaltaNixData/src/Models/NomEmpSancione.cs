/*
 * Mutable record carrying two int ids, nullable code strings, three DateOnly values and a note,
 * and linking to a required type object and an optional employee object.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomEmpSancione
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int IdTipoSancion { get; set; }

    public int IdSancion { get; set; }

    public DateOnly SanFecha { get; set; }

    public DateOnly SanFechaf { get; set; }

    public DateOnly SanFechai { get; set; }

    public string? SanNota { get; set; }

    public string? SanNotificada { get; set; }

    /// <summary>
    /// Starts as null despite its non-nullable type, so set it before any code dereferences it.
    /// </summary>
    public virtual NomTipoSancione IdTipoSancionNavigation { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
