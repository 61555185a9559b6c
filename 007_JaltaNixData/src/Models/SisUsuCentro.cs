/*
 * Ties a SisUsuario to an optional company and an optional Cntrecen by Numcen. The nullable
 * Predeterminado is neither true nor false when null.
 */
namespace JaltaNix.Data.Models;

public class SisUsuCentro
{
    public decimal UsuaItem { get; set; }

    public string? Numcen { get; set; }

    public bool? Predeterminado { get; set; }

    public string? CiaCodigo { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual Cntrecen? Cntrecen { get; set; }

    public virtual SisUsuario UsuaItemNavigation { get; set; } = null!;
}
