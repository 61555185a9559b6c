/*
 * Defines a unit with a code and name, free-text dimensions, a fraction flag, a pack quantity,
 * audit fields and the products that use it.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Unidade
{
    public int Id { get; set; }

    public string Codigo { get; set; } = null!;

    public string Nombre { get; set; } = null!;

    /// <summary>
    /// Width, height, volume and weight are strings, so no numeric format or unit is enforced.
    /// </summary>
    public string? Anchura { get; set; }

    public string? Altura { get; set; }

    public string? Volumen { get; set; }

    public string? Peso { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public bool? PermiteFraccion { get; set; }

    public decimal? CantidadEmpaque { get; set; }

    public virtual ICollection<Producto> Productos { get; set; } = new List<Producto>();
}
