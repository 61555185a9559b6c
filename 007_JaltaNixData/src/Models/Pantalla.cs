/*
 * Holds one named entry with an optional Ruta, a required Modulo and an optional SubModulo, plus
 * the PermisosUsuario rows linked to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Pantalla
{
    public int Id { get; set; }

    public string Nombre { get; set; } = null!;

    public string? Ruta { get; set; }

    public int IdModulo { get; set; }

    /// <summary>
    /// Nullable, so IdSubModuloNavigation may be null while IdModuloNavigation is required.
    /// </summary>
    public int? IdSubModulo { get; set; }

    public virtual Modulo IdModuloNavigation { get; set; } = null!;

    public virtual SubModulo? IdSubModuloNavigation { get; set; }

    public virtual ICollection<PermisosUsuario> PermisosUsuarios { get; set; } = new List<PermisosUsuario>();
}
