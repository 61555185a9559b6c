/*
 * Holds one line of a DeliveryInvoice, with product code, IdUnidad, Cantidad, ItemPrecio and
 * ItemItbis. It carries the same UniqueId string as its header, a Unique navigation to that
 * DeliveryInvoice, and an InvUnidade reference.
 */
namespace JaltaNix.Data.Models;

public class DetailDeliveryInvoice
{
    public string MovCodigo { get; set; } = null!;

    public string ProdCodigo { get; set; } = null!;

    public int IdUnidad { get; set; }

    public int ItemSerial { get; set; }

    public decimal Cantidad { get; set; }

    public decimal ItemPrecio { get; set; }

    public int MovSecuencia { get; set; }

    public decimal ItemItbis { get; set; }

    public string UniqueId { get; set; } = null!;

    public virtual InvUnidade IdUnidadNavigation { get; set; } = null!;

    public virtual DeliveryInvoice Unique { get; set; } = null!;
}
