/*
 * Mutable hour-line record for one employee and date under a payroll id and sequence id, keeping
 * original and counted decimal hours, a unit price and an amount, with an optional employee
 * reference.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomHorasNocturna
{
    public int NominaId { get; set; }

    public int NominaSecuenciaId { get; set; }

    public string? EmpCod { get; set; }

    public decimal HorasOriginales { get; set; }

    /// <summary>
    /// An unassigned DateOnly reads as DateOnly.MinValue rather than null, so a null check cannot
    /// detect a missing date.
    /// </summary>
    public DateOnly Fecha { get; set; }

    public decimal CantHoras { get; set; }

    public decimal PrecioHoras { get; set; }

    public decimal Monto { get; set; }

    public string? CiaCodigo { get; set; }

    public string? TipNom { get; set; }

    public string? NomNum { get; set; }

    public string? Notas { get; set; }

    public string? Autorizado { get; set; }

    public bool? RegistroManual { get; set; }

    public int Id { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
