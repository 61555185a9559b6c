/*
 * Holds one row linked to five required objects (Compania, Clasificacion, Subclasificacion,
 * Unidade and Impuesto), each by an int key paired with a navigation.
 */
namespace JaltaNix.Data.Models;

public partial class Producto
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public int IdClasificacion { get; set; }

    public int IdSubclasificacion { get; set; }

    public int IdUnidad { get; set; }

    public int IdImpuesto { get; set; }

    /// <summary>
    /// Each navigation is non-nullable yet starts null through null!, so reading one before it is
    /// assigned gives null.
    /// </summary>
    public virtual Clasificacion IdClasificacionNavigation { get; set; } = null!;

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Impuesto IdImpuestoNavigation { get; set; } = null!;

    public virtual Subclasificacion IdSubclasificacionNavigation { get; set; } = null!;

    public virtual Unidade IdUnidadNavigation { get; set; } = null!;
}
