/*
 * Mutable per-employee, per-date record with four numbered Hora strings, Matutino and Vespertino
 * strings, an Ip string and an int serial, plus optional company and employee references.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomPonch
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public DateOnly PonFecha { get; set; }

    public string? EmpNom { get; set; }

    public string? PonPonche { get; set; }

    public string? Matutino { get; set; }

    public string? Vespertino { get; set; }

    /// <summary>
    /// The four Hora values are plain strings, so no parsing, validation or ordering of them
    /// happens here.
    /// </summary>
    public string? Hora1 { get; set; }

    public string? Hora2 { get; set; }

    public string? Hora3 { get; set; }

    public string? Hora4 { get; set; }

    public string? Ip { get; set; }

    public int PonSerial { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
