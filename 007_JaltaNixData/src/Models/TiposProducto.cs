/*
 * Defines a product type within a company, holding an optional code and name, registration and
 * modification timestamps and nullable audit user ids.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class TiposProducto
{
    public int Id { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    public int IdCompania { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
