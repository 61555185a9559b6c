/*
 * Ties a SisUsuario to a company and a CajaCodigo. Unlike SisUsuAlmacen and SisUsuCentro, it has
 * an int Id and a nullable UsuaItem.
 */
namespace JaltaNix.Data.Models;

public class SisUsuCaja
{
    public decimal? UsuaItem { get; set; }

    public string CiaCodigo { get; set; }

    public string CajaCodigo { get; set; }

    public bool? Predeterminado { get; set; }

    public int Id { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; }

    public virtual SisUsuario UsuaItemNavigation { get; set; }
}
