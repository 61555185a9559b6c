/*
 * Links a user to a warehouse within a company through three ids, with a nullable flag that marks
 * the default warehouse.
 */
namespace JaltaNix.Data.Models;

public partial class UsuariosAlmacene
{
    public int IdCompania { get; set; }

    public int IdUsuario { get; set; }

    public int IdAlmacen { get; set; }

    public bool? Predeterminado { get; set; }

    public virtual Almacene IdAlmacenNavigation { get; set; } = null!;

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Usuario IdUsuarioNavigation { get; set; } = null!;
}
