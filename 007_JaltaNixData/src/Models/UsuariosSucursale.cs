/*
 * Associates a user with a branch in a company and can flag it as the default; IdSucursal has no
 * navigation property here.
 */
namespace JaltaNix.Data.Models;

public partial class UsuariosSucursale
{
    public int IdUsuario { get; set; }

    public int IdCompania { get; set; }

    public int IdSucursal { get; set; }

    public bool? Predeterminada { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Usuario IdUsuarioNavigation { get; set; } = null!;
}
