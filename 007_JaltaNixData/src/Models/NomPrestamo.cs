/*
 * Mutable record for one employee holding PreMonto, PreDescuento, PreCuotas and PreBalance beside
 * optional dates, codes and ids, with a required TiposPrestamo object and optional company and
 * employee references.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomPrestamo
{
    public string? CiaCodigo { get; set; }

    public string? PreDoc { get; set; }

    public string? EmpCod { get; set; }

    public DateOnly? PreFecha { get; set; }

    public decimal PreMonto { get; set; }

    public decimal PreDescuento { get; set; }

    public int PreCuotas { get; set; }

    /// <summary>
    /// The balance is stored, not derived from PreMonto and PreDescuento, so updating either leaves
    /// it unchanged.
    /// </summary>
    public decimal PreBalance { get; set; }

    public string? PreNota { get; set; }

    public string? PreTipo { get; set; }

    public string? PreRefe { get; set; }

    public int TipoPrestamoId { get; set; }

    public int PrestamoId { get; set; }

    /// <summary>
    /// Nullable int, so a missing value is null rather than 0.
    /// </summary>
    public int? FrecuenciaDescuento { get; set; }

    public string? CodigoBanco { get; set; }

    public string? CodigoFamilia { get; set; }

    public string? TipoTransaccionContable { get; set; }

    public int? IdEgreso { get; set; }

    public DateOnly? PreFechaInicioDescuento { get; set; }

    public string? DocumentoGenerado { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }

    /// <summary>
    /// Starts null despite its non-nullable type; set it before use.
    /// </summary>
    public virtual TiposPrestamo TipoPrestamo { get; set; } = null!;
}
