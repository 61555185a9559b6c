/*
 * Holds one detail row with a document code and type and two bool flags, tied to a parent
 * Liquidacion through IdLiquidacion and its navigation property.
 */
namespace JaltaNix.Data.Models;

public partial class LiquidacionDetalle
{
    public int IdLiquidacion { get; set; }

    public string CodigoDocumento { get; set; } = null!;

    public string TipoDocumento { get; set; } = null!;

    public bool Entregar { get; set; }

    public bool Cobrar { get; set; }

    public int Id { get; set; }

    public virtual Liquidacion IdLiquidacionNavigation { get; set; } = null!;
}
