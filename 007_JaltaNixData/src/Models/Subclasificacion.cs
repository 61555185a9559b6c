/*
 * Holds a row linked to one Clasificacion and one Compania by the int IdClasificacion and
 * IdCompania. It has nullable FechaRegistro, FechaModificacion, IdUsuario and
 * IdUsuarioModificacion fields, and a collection of Producto rows.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class Subclasificacion
{
    public int Id { get; set; }

    /// <summary>
    /// Codigo and Nombre have no initializer, so they are null on a new instance until set.
    /// </summary>
    public string Codigo { get; set; }

    public string Nombre { get; set; }

    public int IdClasificacion { get; set; }

    public int IdCompania { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuario { get; set; }

    public int? IdUsuarioModificacion { get; set; }

    public virtual Clasificacion IdClasificacionNavigation { get; set; } = null!;

    /// <summary>
    /// Compania is reached through an int IdCompania, unlike SisCompania's string CiaCodigo, so the
    /// two are not interchangeable.
    /// </summary>
    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual ICollection<Producto> Productos { get; set; } = new List<Producto>();
}
