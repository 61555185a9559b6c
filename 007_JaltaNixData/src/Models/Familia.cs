/*
 * Holds a family with optional code and name for the company given by IdCompania, plus optional
 * registration and modification dates and user ids.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class Familia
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
