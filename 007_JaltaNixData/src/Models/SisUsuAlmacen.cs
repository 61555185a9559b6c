/*
 * Ties a SisUsuario, by decimal UsuaItem, to an optional company and an optional InvAlmacene.
 * AlmaCodigo is string? here but int? on SisUsuario, so comparing the two needs a conversion.
 */
namespace JaltaNix.Data.Models;

public class SisUsuAlmacen
{
    public decimal UsuaItem { get; set; }

    public string? CiaCodigo { get; set; }

    public string? AlmaCodigo { get; set; }

    public bool? Predeterminado { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual InvAlmacene? InvAlmacene { get; set; }

    public virtual SisUsuario UsuaItemNavigation { get; set; } = null!;
}
