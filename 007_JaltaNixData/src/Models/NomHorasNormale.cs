/*
 * Hour-line record like its siblings, with payroll and sequence ids, employee and company codes,
 * decimal hour counts, a price and an amount, plus a nullable timestamp that none of the sibling
 * hour classes carry.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomHorasNormale
{
    public int NominaId { get; set; }

    public int NominaSecuenciaId { get; set; }

    public string? EmpCod { get; set; }

    public decimal HorasOriginales { get; set; }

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

    /// <summary>
    /// Nullable DateTime, unlike the non-nullable DateOnly date above, so it stays null until some
    /// code assigns it.
    /// </summary>
    public DateTime? FechaHoraRegistro { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
