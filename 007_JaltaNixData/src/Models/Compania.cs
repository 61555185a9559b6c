/*
 * Describes one company with an int Id and a text Codigo, location and currency as int ids,
 * contact text and an optional Activa flag, and holds collections of related records.
 * CondicionCredito and the ConfiguracionInv, ConfiguracionPo, ConfiguracionSi and ConfiguracionVta
 * settings point back to a Compania through IdCompania and IdCompaniaNavigation. ConfiguracionCxc
 * carries only IdCompania, and several other models here carry a text CiaCodigo with no reference
 * at all.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Compania
{
    public int Id { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    public string? Direccion { get; set; }

    public string? NumeroIdentificacionFiscal { get; set; }

    public int IdPais { get; set; }

    public int IdProvincia { get; set; }

    public int IdCiudad { get; set; }

    public int IdMoneda { get; set; }

    public string? Telefonos { get; set; }

    public string? Website { get; set; }

    public string? Email { get; set; }

    public string? Slogan { get; set; }

    /// <summary>
    /// Nullable, so an unset state reads as null and differs from false; callers must choose how to
    /// treat null.
    /// </summary>
    public bool? Activa { get; set; }

    /// <summary>
    /// Every collection starts as an empty List, so reading one on a new or unloaded instance gives
    /// zero items rather than null.
    /// </summary>
    public virtual ICollection<Caja> Cajas { get; set; } = new List<Caja>();

    public virtual ICollection<CategoriasCliente> CategoriasClientes { get; set; } = new List<CategoriasCliente>();

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual ICollection<CondicionCredito> CondicionCreditos { get; set; } = new List<CondicionCredito>();

    public virtual ICollection<Familia> Familia { get; set; } = new List<Familia>();

    public virtual ICollection<GruposProducto> GruposProductos { get; set; } = new List<GruposProducto>();

    public virtual ICollection<Producto> Productos { get; set; } = new List<Producto>();

    public virtual ICollection<Ruta> Ruta { get; set; } = new List<Ruta>();

    public virtual ICollection<Subclasificacion> Subclasificacions { get; set; } = new List<Subclasificacion>();

    public virtual ICollection<Sucursale> Sucursales { get; set; } = new List<Sucursale>();

    public virtual ICollection<Supervisore> Supervisores { get; set; } = new List<Supervisore>();

    public virtual ICollection<TiposCliente> TiposClientes { get; set; } = new List<TiposCliente>();

    public virtual ICollection<TiposProducto> TiposProductos { get; set; } = new List<TiposProducto>();

    public virtual ICollection<Usuario> Usuarios { get; set; } = new List<Usuario>();

    public virtual ICollection<Vendedore> Vendedores { get; set; } = new List<Vendedore>();

    public virtual ICollection<VendedoresSucursal> VendedoresSucursals { get; set; } = new List<VendedoresSucursal>();

    public virtual ICollection<Zona> Zonas { get; set; } = new List<Zona>();
}
