/*
 * Defines a customer type that belongs to a company, with an optional code and name, audit dates
 * and the customers classified under it.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class TiposCliente
{
    public int Id { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    public int IdCompania { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    /// <summary>
    /// Unlike the nullable dates, both audit user ids are non-nullable ints and default to 0.
    /// </summary>
    public int IdUsuarioRegistro { get; set; }

    public int IdUsuarioUltimaModificacion { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
