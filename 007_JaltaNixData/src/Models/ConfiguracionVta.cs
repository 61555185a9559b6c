/*
 * Holds one Compania's ConfiguracionVta settings for fiscal receipts, included taxes, return
 * pricing, reprint authorization, invoice print order and expired lots, with audit fields.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class ConfiguracionVta
{
    public int IdCompania { get; set; }

    public bool? ActivarUsoComprobantesFiscales { get; set; }

    /// <summary>
    /// DateOnly carries a date with no time of day, unlike the DateTime audit fields below.
    /// </summary>
    public DateOnly? FechaInicioGenerarCf { get; set; }

    public bool? ManejaImpuestosIncluidos { get; set; }

    public bool? ModificarPrecioDevolucion { get; set; }

    public int? DiasAutorizacionReimprimir { get; set; }

    /// <summary>
    /// 1: Antes del reporte, 2: Después del reporte
    /// </summary>
    public int? OrdenImpresionFactura { get; set; }

    public bool? PermitirFacturarLotesVencidos { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
