/*
 * Records an event of a given type for an employee over a date and hour range, with a note, a
 * one-character state, an optional authorizer and an overtime flag.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class EmpleadoEvento
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public int IdTipoEvento { get; set; }

    public DateOnly FechaDesde { get; set; }

    /// <summary>
    /// The hour is a full DateTime apart from the DateOnly day, so nothing keeps their date parts
    /// equal.
    /// </summary>
    public DateTime HoraDesde { get; set; }

    public DateOnly FechaHasta { get; set; }

    public DateTime HoraHasta { get; set; }

    public string Nota { get; set; } = null!;

    public char Estado { get; set; }

    public DateOnly FechaRegistro { get; set; }

    public string? EmpAutoriza { get; set; }

    public bool DescHorextra { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual TipoEvento IdTipoEventoNavigation { get; set; } = null!;
}
