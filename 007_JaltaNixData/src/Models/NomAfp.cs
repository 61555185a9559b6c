/*
 * Holds one NomAfp row with a required AfpCodigo, an optional AfpDesde to AfpHasta date span and
 * seven decimal values.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomAfp
{
    public string? CiaCodigo { get; set; }

    public string AfpCodigo { get; set; } = null!;

    public DateOnly? AfpDesde { get; set; }

    public DateOnly? AfpHasta { get; set; }

    /// <summary>
    /// Decimal keeps these values exact in base ten, so sums and products avoid binary rounding
    /// drift.
    /// </summary>
    public decimal AfpEmple { get; set; }

    public decimal AfpEmpre { get; set; }

    public decimal AfpPatrono { get; set; }

    public decimal SfsPatrono { get; set; }

    public decimal SeguroSocial { get; set; }

    public decimal RiesgoLaboral { get; set; }

    public decimal SeguroSocialPatrono { get; set; }
}
