/*
 * Holds one Clasificacion record with its Codigo and Nombre, an optional company id, nullable
 * timestamps and user ids, and the Producto and Subclasificacion records linked to it.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Clasificacion
{
    public int Id { get; set; }

    public string Codigo { get; set; } = null!;

    /// <summary>
    /// Nullable, so a record need not carry any company id.
    /// </summary>
    public int? IdCompania { get; set; }

    public string Nombre { get; set; } = null!;

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuario { get; set; }

    public int? IdUsuarioModificacion { get; set; }

    public virtual ICollection<Producto> Productos { get; set; } = new List<Producto>();

    public virtual ICollection<Subclasificacion> Subclasificacions { get; set; } = new List<Subclasificacion>();
}
