/*
 * Holds one Cntrefam entry under a Tiptra: order number, two text fields, a status char, an
 * amount, a RequiereNcf flag and an optional TpGasto, referencing its SisCompania and Cntretip.
 */
namespace JaltaNix.Data.Models;

public partial class Cntrefam
{
    public string CiaCodigo { get; set; } = null!;

    public string Tiptra { get; set; } = null!;

    public decimal Ordfam { get; set; }

    public string Tipfam { get; set; } = null!;

    public string Detfam { get; set; } = null!;

    public char Estfam { get; set; }

    public decimal Monfam { get; set; }

    public bool RequiereNcf { get; set; }

    public string? TpGasto { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Cntretip Cntretip { get; set; } = null!;
}
