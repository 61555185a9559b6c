/*
 * Holds one credit condition, a Codigo with optional Dias, for one Compania and referenced by its
 * Clientes. The audit dates are nullable, but both user ids are plain ints that default to 0.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class CondicionCredito
{
    public int Id { get; set; }

    public string? Codigo { get; set; }

    public int? Dias { get; set; }

    public int IdCompania { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int IdUsuarioRegistro { get; set; }

    public int IdUsuarioUltimaModificacion { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
