/*
 * Stores one Liquidacion with two DateOnly dates, int ids, an int RutaCodigo and a nullable char
 * Estado, and exposes its related CxcRelacionCobro, CxcRuta, Devolucione, LiquidacionDetalle and
 * VisitaCliente objects.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Liquidacion
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public DateOnly FechaCreacion { get; set; }

    public DateOnly FechaInicio { get; set; }

    public int IdRepartidor { get; set; }

    public int? FacturaPacklistId { get; set; }

    public int? CxcRelacionCobroId { get; set; }

    public int RutaCodigo { get; set; }

    public char? Estado { get; set; }

    public virtual CxcRelacionCobro? CxcRelacionCobro { get; set; }

    public virtual ICollection<Devolucione> Devoluciones { get; set; } = new List<Devolucione>();

    /// <summary>
    /// Starts as an empty list, so details can be added to a new instance without a null check, and
    /// each LiquidacionDetalle points back through IdLiquidacionNavigation.
    /// </summary>
    public virtual ICollection<LiquidacionDetalle> LiquidacionDetalles { get; set; } = new List<LiquidacionDetalle>();

    public virtual CxcRuta? RutaCodigoNavigation { get; set; }

    public virtual ICollection<VisitaCliente> VisitaClientes { get; set; } = new List<VisitaCliente>();
}
