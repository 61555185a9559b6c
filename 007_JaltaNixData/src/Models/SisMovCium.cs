/*
 * Pairs a decimal UsuaItem, the same type as SisUsuario.UsuaItem, with a company reached through
 * CiaCodigoNavigation.
 */
namespace JaltaNix.Data.Models;

public class SisMovCium
{
    public decimal UsuaItem { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
