/*
 * Links a CiaCodigo and a UsuaItem to a Numcen and a Codban, with four short flags and object
 * references to SisCompania, Cntrebat and SisUsuario.
 */
namespace JaltaNix.Data.Models;

public partial class Cntbancocentro
{
    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// Stored as decimal, not int. It is paired with UsuaItemNavigation, which this class does not
    /// keep in sync.
    /// </summary>
    public decimal UsuaItem { get; set; }

    public string Numcen { get; set; } = null!;

    public short UsuaDeposito { get; set; }

    public short UsuaCheque { get; set; }

    public short UsuaNotadebito { get; set; }

    public short UsuaNotacredito { get; set; }

    public string Codban { get; set; } = null!;

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Cntrebat Cntrebat { get; set; } = null!;

    public virtual SisUsuario UsuaItemNavigation { get; set; } = null!;
}
