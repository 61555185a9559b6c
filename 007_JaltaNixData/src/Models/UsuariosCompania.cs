/*
 * Joins a user to a company through the two ids, each backed by a navigation property.
 */
namespace JaltaNix.Data.Models;

public partial class UsuariosCompania
{
    public int IdUsuario { get; set; }

    public int IdCompania { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Usuario IdUsuarioNavigation { get; set; } = null!;
}
