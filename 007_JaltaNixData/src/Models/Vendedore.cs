/*
 * Describes a salesperson in a company with a code, a profile, commission and discount
 * percentages, and nullable flags for selling, collecting and being active. Optional employee,
 * supervisor and user ids and audit fields complete it, along with links to its customers and
 * branch assignments.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Vendedore
{
    public int IdCompania { get; set; }

    public int Id { get; set; }

    public string? Codigo { get; set; }

    public int IdPerfil { get; set; }

    public decimal? PorcientoComision { get; set; }

    public decimal? PorcientoDescuento { get; set; }

    public bool? PuedeVender { get; set; }

    public bool? PuedeCobrar { get; set; }

    public bool? Activo { get; set; }

    public int? IdEmpleado { get; set; }

    /// <summary>
    /// IdSupervisor, IdEmpleado and IdUsuario have no navigation properties here, so related rows
    /// must be looked up by id.
    /// </summary>
    public int? IdSupervisor { get; set; }

    public int? IdUsuario { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual Perfil IdPerfilNavigation { get; set; } = null!;

    public virtual ICollection<VendedoresSucursal> VendedoresSucursals { get; set; } = new List<VendedoresSucursal>();
}
