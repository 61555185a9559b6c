namespace JaltaNix.Data.Models;

public partial class TiposComprobante
{
    /// <summary>
    /// No navigations here, so receipts reference this table only by id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Serie A = Crédito Fiscal, Serie B = Consumidor Final
    /// </summary>
    public char Serie { get; set; }

    public string Codigo { get; set; } = null!;

    public string? Nombre { get; set; }

    /// <summary>
    /// Optional length for the numbering of this receipt type.
    /// </summary>
    public int? CantidadDigitos { get; set; }
}
