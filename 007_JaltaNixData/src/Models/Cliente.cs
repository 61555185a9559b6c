/*
 * Holds one Cliente record: identification numbers, address and contact text, credit terms, visit
 * and location values, audit fields, and a navigation reference for each of its required lookups.
 * Each IdX integer is paired with an IdXNavigation object. This class sets neither from the other,
 * so code that changes a link must keep both consistent.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class Cliente
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public int? IdSecuencia { get; set; }

    public int IdPerfil { get; set; }

    public string Codigo { get; set; } = null!;

    public string RazonSocial { get; set; } = null!;

    public string IdentificacionPersonal { get; set; } = null!;

    public string IdentificacionTributaria { get; set; } = null!;

    /// <summary>
    /// Nullable DateOnly, so an unknown FechaIngreso is null rather than the minimum date.
    /// </summary>
    public DateOnly? FechaIngreso { get; set; }

    public int IdMoneda { get; set; }

    public int IdPais { get; set; }

    public int IdProvincia { get; set; }

    public int IdCiudad { get; set; }

    public int IdTipocliente { get; set; }

    public int IdCategoriacliente { get; set; }

    /// <summary>
    /// Like the other null!-initialized strings here, these are non-nullable in type but null on a
    /// fresh instance until assigned.
    /// </summary>
    public string DireccionFactura { get; set; } = null!;

    public string DireccionEntrega { get; set; } = null!;

    public int IdCondicioncredito { get; set; }

    public string Contacto { get; set; } = null!;

    public string Telefono1 { get; set; } = null!;

    public string Telefono2 { get; set; } = null!;

    public int IdVendedor { get; set; }

    /// <summary>
    /// Nullable decimals keep null apart from zero, so a LimiteCredito of null differs from one of
    /// 0. The class does not fix the scale of PorcientoDescuento, so both 10 and 0.10 can be
    /// stored.
    /// </summary>
    public decimal? LimiteCredito { get; set; }

    public decimal? PorcientoDescuento { get; set; }

    public int? CantidadMaxfactpendientes { get; set; }

    public int? CantidadMaxchdevueltos { get; set; }

    /// <summary>
    /// Three-state flags: null, false and true are distinct, and a check written as == true treats
    /// null as false.
    /// </summary>
    public bool? RequerirOrdencomprafacturar { get; set; }

    public bool? CreditoCerrado { get; set; }

    public bool? AceptarPagoconcheque { get; set; }

    public bool? AceptarPagoconchequefuturo { get; set; }

    public int? DiaVisita { get; set; }

    public int? IdTarjetapreferencial { get; set; }

    public decimal? Longitud { get; set; }

    public decimal? Latitud { get; set; }

    public string Notas { get; set; } = null!;

    public int IdZona { get; set; }

    public int IdRuta { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    /// <summary>
    /// Non-nullable ints default to 0 on a fresh instance, which cannot be told apart from an
    /// explicit 0.
    /// </summary>
    public int IdUsuarioRegistro { get; set; }

    public int IdUsuarioUltimaModificacion { get; set; }

    public virtual CategoriasCliente IdCategoriaclienteNavigation { get; set; } = null!;

    public virtual Ciudad IdCiudadNavigation { get; set; } = null!;

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;

    public virtual CondicionCredito IdCondicioncreditoNavigation { get; set; } = null!;

    public virtual Monedum IdMonedaNavigation { get; set; } = null!;

    public virtual SisPaise IdPaisNavigation { get; set; } = null!;

    public virtual Perfil IdPerfilNavigation { get; set; } = null!;

    public virtual Provincium IdProvinciaNavigation { get; set; } = null!;

    public virtual Ruta IdRutaNavigation { get; set; } = null!;

    public virtual TiposCliente IdTipoclienteNavigation { get; set; } = null!;

    public virtual Vendedore IdVendedorNavigation { get; set; } = null!;

    public virtual Zona IdZonaNavigation { get; set; } = null!;
}
