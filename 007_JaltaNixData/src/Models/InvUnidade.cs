/*
 * Holds one unit row with an IdUnidad key, an optional name and an optional code. Three
 * collections hold the rows that refer to this unit, and each starts as an empty list.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class InvUnidade
{
    public int IdUnidad { get; set; }

    public string? UnidNombre { get; set; }

    public int? CodequivalenteFe { get; set; }
    public virtual ICollection<DetailDeliveryInvoice> DetailDeliveryInvoices { get; set; } = new List<DetailDeliveryInvoice>();
    public virtual ICollection<DevolucionDetalle> DevolucionDetalles { get; set; } = new List<DevolucionDetalle>();

    public virtual ICollection<InvProducto> InvProductos { get; set; } = new List<InvProducto>();
}
