/*
 * Defines a zone within a company with an optional code and name, a nullable active flag, audit
 * dates and user ids, and the customers assigned to it.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Zona
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    /// <summary>
    /// Activa is bool?, so null stays distinct from an explicit false.
    /// </summary>
    public bool? Activa { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
