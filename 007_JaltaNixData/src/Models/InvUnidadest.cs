/*
 * Holds one per-product unit row. It ties a CiaCodigo and ProdReferencia to a unit, given both as
 * a UnidCodigo string and an IdUnidad integer, along with its own factor, prices, optional margins
 * and flags.
 */
namespace JaltaNix.Data.Models;

public partial class InvUnidadest
{
    public string? CiaCodigo { get; set; }

    public string? ProdReferencia { get; set; }

    public string? UnidCodigo { get; set; }

    public decimal UnidFactor { get; set; }

    public decimal UnidPrecio { get; set; }

    public decimal UnidPrecio1 { get; set; }

    public decimal UnidPrecio2 { get; set; }

    public decimal UnidPrecio3 { get; set; }

    public decimal UnidPrecio4 { get; set; }

    public char UnidSumaresta { get; set; }

    public string? UnidBarra { get; set; }

    public int IdUnidad { get; set; }

    public decimal? UnidBenef1 { get; set; }

    public decimal? UnidBenef2 { get; set; }

    public decimal? UnidBenef3 { get; set; }

    public decimal? UnidBenef4 { get; set; }

    /// <summary>
    /// The default-sale and default-purchase flags are independent bools, and nothing here stops
    /// several rows of one product from both being true.
    /// </summary>
    public bool UnidDefectoventa { get; set; }

    public bool UnidDefectocompra { get; set; }

    public bool UnidActiva { get; set; }

    public bool UnidNogeneraPuntos { get; set; }

    public int? CodigoAuditoria { get; set; }

    public bool UnidFraccionada { get; set; }
}
