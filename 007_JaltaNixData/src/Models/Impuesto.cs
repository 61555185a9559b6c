/*
 * Defines a tax with optional code, name and percentage, audit fields and the products that use
 * it.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Impuesto
{
    public int Id { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    /// <summary>
    /// Null is distinct from zero here, so callers must choose how to treat a missing rate.
    /// </summary>
    public decimal? Porcentaje { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuario { get; set; }

    public int? IdUsuarioModificacion { get; set; }

    public virtual ICollection<Producto> Productos { get; set; } = new List<Producto>();
}
