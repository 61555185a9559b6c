/*
 * Holds a product group with optional code and name for the company given by IdCompania, with the
 * same optional audit dates and user ids as Familia.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class GruposProducto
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
