/*
 * Holds one line of a voucher, tied to its VoucherInvoice through the string UniqueId, with the
 * Pagare, the movement, the balance, and the payment and discount amounts.
 */
namespace JaltaNix.Data.Models;

public partial class VoucherDetail
{
    public string UniqueId { get; set; } = null!;

    public string Pagare { get; set; } = null!;

    public int MovSecuencia { get; set; }

    public string MovCodigo { get; set; } = null!;

    public decimal Balance { get; set; }

    public decimal MontoPago { get; set; }

    public decimal MontoDescuento { get; set; }

    public decimal PorcientoDescuento { get; set; }

    /// <summary>
    /// NuevoBalance is a stored value; nothing here derives it from Balance, MontoPago or
    /// MontoDescuento.
    /// </summary>
    public decimal NuevoBalance { get; set; }

    public int IdDetalle { get; set; }

    public virtual VoucherInvoice Unique { get; set; } = null!;
}
