/*
 * Mutable record of one request for an employee: a day count, start, end and add dates, char state
 * flags, text fields and an int id, with optional company and employee references and a list of
 * related NomVacacione records.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomSolicitudVacacione
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public decimal Dias { get; set; }

    public DateOnly FechaInicial { get; set; }

    public DateOnly FechaFinal { get; set; }

    public DateOnly FechaAdd { get; set; }

    /// <summary>
    /// Both char flags default to '\0' when unset.
    /// </summary>
    public char VacTrabaja { get; set; }

    public char SolEstado { get; set; }

    public string? Autorizado { get; set; }

    public string? Ano { get; set; }

    public string? SolNota { get; set; }

    public string? SolObservacion { get; set; }

    public int SolVacaId { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }

    /// <summary>
    /// Begins as an empty List, so related records can be added without a null check.
    /// </summary>
    public virtual ICollection<NomVacacione> NomVacaciones { get; set; } = new List<NomVacacione>();
}
