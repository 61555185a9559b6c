/*
 * Describes a branch by integer id and ties it to a company, country, province and city through
 * integer keys, each mirrored by a navigation property. Optional address, phones and a binary
 * logo, audit user ids and timestamps, and a nullable active flag complete the row. The branch
 * also lists its warehouses, cash registers and seller assignments.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Sucursale
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public string Codigo { get; set; } = null!;

    public string Nombre { get; set; } = null!;

    public int IdPais { get; set; }

    public int IdProvincia { get; set; }

    public int IdCiudad { get; set; }

    public string? Direccion { get; set; }

    public string? Telefonos { get; set; }

    public byte[]? Logo { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaUltimaModificacion { get; set; }

    public bool? Activa { get; set; }

    /// <summary>
    /// Starts as an empty list, so code can add items to a new branch without a null check.
    /// </summary>
    public virtual ICollection<Almacene> Almacenes { get; set; } = new List<Almacene>();

    public virtual ICollection<Caja> Cajas { get; set; } = new List<Caja>();

    /// <summary>
    /// These references are declared non-nullable, but null! leaves them null until they are set or
    /// loaded.
    /// </summary>
    public virtual Ciudad IdCiudadNavigation { get; set; } = null!;

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual SisPaise IdPaisNavigation { get; set; } = null!;

    public virtual Provincium IdProvinciaNavigation { get; set; } = null!;

    public virtual ICollection<VendedoresSucursal> VendedoresSucursals { get; set; } = new List<VendedoresSucursal>();
}
