/*
 * Links one Compania to one Modulo by their int ids, with a navigation property for each side.
 */
namespace JaltaNix.Data.Models;

public partial class ModulosCompanium
{
    public int IdCompania { get; set; }

    public int IdModulo { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Modulo IdModuloNavigation { get; set; } = null!;
}
