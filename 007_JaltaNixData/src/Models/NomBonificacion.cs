/*
 * Records one NomBonificacion with decimal Monto and Isr, an optional FecPago, optional string and
 * int keys, and an optional NomEmpleado link.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomBonificacion
{
    public string? CiaCodigo { get; set; }

    public string? AÃO { get; set; }

    public string? EmpCod { get; set; }

    public DateOnly? FecPago { get; set; }

    public decimal Monto { get; set; }

    public decimal Isr { get; set; }

    public string? Nota { get; set; }

    public int? TipoNominaId { get; set; }

    public int? TipoNominaSecuencia { get; set; }

    public string? DepCodigo { get; set; }

    /// <summary>
    /// Ano, AÃO and AÃÂO are three separate nullable strings; setting one leaves the others
    /// unchanged.
    /// </summary>
    public string? Ano { get; set; }

    public string? AÃÂO { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
