/*
 * Holds one CxcRelacionCobro record, identified by the int Codigo, for a company. It has totals,
 * counts, optional reception and breakdown details, and a collection of related Liquidacion
 * objects. CantidadFacturas and the Monto totals are only stored and are never derived from
 * Liquidacions or from each other.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class CxcRelacionCobro
{
    public int Codigo { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public DateOnly Fecha { get; set; }

    public char Estado { get; set; }

    /// <summary>
    /// FechaHora is a DateTime that carries a time of day, while Fecha is a DateOnly. Nothing keeps
    /// the two on the same day.
    /// </summary>
    public DateTime FechaHora { get; set; }

    public string? ClieCodigo { get; set; }

    public short? DiaVisita { get; set; }

    public short? DiasVencimiento { get; set; }

    public short? VendClienteFactura { get; set; }

    public string Numcen { get; set; } = null!;

    public decimal MontoTotal { get; set; }

    public int CantidadFacturas { get; set; }

    public string CobrCodigo { get; set; } = null!;

    public DateOnly? FechaRecepcion { get; set; }

    public DateTime? FechaHoraRecepcion { get; set; }

    public int? UsuarioRecepcion { get; set; }

    public decimal MontoTotalRecibido { get; set; }

    public int CantidadFacturasRecibidas { get; set; }

    public decimal MontoTotalEfectivo { get; set; }

    public decimal MontoTotalCheque { get; set; }

    public DateOnly? FechaInicial { get; set; }

    public DateOnly? FechaFinal { get; set; }

    public decimal DesgloseEfectivo { get; set; }

    public decimal DesgloseCheques { get; set; }

    public short ClasificacionFactura { get; set; }

    public short? CondicionCredito { get; set; }

    public DateOnly? FechaDesglose { get; set; }

    public DateTime? FechaHoraDesglose { get; set; }

    public int? UsuarioDesglose { get; set; }

    public int SecuenciaFacturaPacklist { get; set; }

    public string Nota { get; set; } = null!;

    /// <summary>
    /// The collection starts as an empty List, so on a new instance it is never null and items can
    /// be added without a null check.
    /// </summary>
    public virtual ICollection<Liquidacion> Liquidacions { get; set; } = new List<Liquidacion>();
}
