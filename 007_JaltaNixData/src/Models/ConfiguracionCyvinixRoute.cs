/*
 * Stores switches for route work under a CiaCodigo, covering scanner use, mandatory location,
 * printing, payment and cancel rules, and product images. Most are plain bools, so a new instance
 * starts with every one of them false.
 */
namespace JaltaNix.Data.Models;

public partial class ConfiguracionCyvinixRoute
{
    public string? CiaCodigo { get; set; }

    public bool UseScanner { get; set; }

    public bool IsScannerMandatory { get; set; }

    public bool AutoMarkFullQuantity { get; set; }

    public bool IsLocationMandatory { get; set; }

    public bool AllowCustomerLocationEdit { get; set; }

    public bool AllowInvoiceCollection { get; set; }

    public bool AllowRouteReordering { get; set; }

    public bool IsReturnImageMandatory { get; set; }

    public bool IsPrintMandatory { get; set; }

    public bool PrintOnDelivery { get; set; }

    public bool PrintOnReturn { get; set; }

    public bool AllowDocumentPrinting { get; set; }

    public bool MandatoryOverdueInvoicePayment { get; set; }

    public bool MandatoryPaymentForAllDocs { get; set; }

    public bool CancelReturn { get; set; }

    public bool CancelVoucher { get; set; }

    public bool CancelDelivery { get; set; }

    public bool ShowProductImage { get; set; }

    /// <summary>
    /// AllowDeletingOldData, DeleteDataAfter and AllowDeletingVisit are nullable, so unset values
    /// read as null; this type does not fix the unit of DeleteDataAfter.
    /// </summary>
    public bool? AllowDeletingOldData { get; set; }

    public int? DeleteDataAfter { get; set; }

    public bool? AllowDeletingVisit { get; set; }
}
