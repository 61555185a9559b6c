/*
 * Holds a cashier for a company: name, funds, status, two hour strings, counters for sales and
 * cash counts, an optional discount limit and permission flags, plus the cash counts recorded for
 * that cashier.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class InvCajero
{
    public string CiaCodigo { get; set; } = null!;

    public string CajeCodigo { get; set; } = null!;

    public string CajeNombre { get; set; } = null!;

    public decimal CajeFondos { get; set; }

    public char CajeStatus { get; set; }

    public string CajeHora1 { get; set; } = null!;

    public string CajeHora2 { get; set; } = null!;

    public DateOnly? CajeFecha { get; set; }

    /// <summary>
    /// Declared decimal rather than int; nothing here keeps these counters whole.
    /// </summary>
    public decimal SecVentas { get; set; }

    public decimal SecCuadre { get; set; }

    public decimal? CajeMaxpordesc { get; set; }

    public short CajeSolclaveqprodpv { get; set; }

    public short CajeSolclavedev { get; set; }

    public bool CajePonerfactespera { get; set; }

    public bool CajeQuitarfactespera { get; set; }

    public bool CajeBorrarfactespera { get; set; }

    public bool CajeF1Puntoventa { get; set; }

    public bool CajeCambiarCantidad { get; set; }

    public bool CajeAbrirCajon { get; set; }

    public bool CajeReimpfactura { get; set; }

    public bool CajeEgresoCaja { get; set; }

    public bool CajeCambiarPrecio { get; set; }

    /// <summary>
    /// A second, nullable status besides CajeStatus; nothing here relates the two.
    /// </summary>
    public char? CajeroStatus { get; set; }

    public bool FacturaCredito { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual ICollection<InvCuadre> InvCuadres { get; set; } = new List<InvCuadre>();
}
