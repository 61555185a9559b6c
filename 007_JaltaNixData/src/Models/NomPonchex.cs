/*
 * Per-employee record of one date and an Hora string with source details, an optional IdHorario
 * and a JSON string, linked to an optional employee and an optional EmpHorario object.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomPonchex
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public string? EmpNom { get; set; }

    public DateOnly Fecha { get; set; }

    public string? Hora { get; set; }

    public string? Archivo { get; set; }

    public string? Ip { get; set; }

    public string? NombreEquipo { get; set; }

    public int? IdHorario { get; set; }

    /// <summary>
    /// Held as raw text; no parsing happens here.
    /// </summary>
    public string? JsonDataEmploye { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }

    public virtual EmpHorario? IdHorarioNavigation { get; set; }
}
