/*
 * Represents a user account with a login, a password, inactive and change-on-first-login flags, an
 * e-mail, the last login time and terminal, registration and expiry dates, an optional default
 * company and a required profile. Most collections are inverse sides of audit references and come
 * in pairs per entity, one for the registering user and one for the last modifier. A user can
 * therefore appear in both collections for the same row.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Usuario
{
    public int Id { get; set; }

    public string? Login { get; set; }

    public string? Password { get; set; }

    /// <summary>
    /// Inactivo is bool?, so null means neither active nor inactive until code decides.
    /// </summary>
    public bool? Inactivo { get; set; }

    public bool? CambiarClavePrimerLogin { get; set; }

    public string? CorreoElectronico { get; set; }

    public DateTime? FechaUltimoLogin { get; set; }

    public string? TerminalLogin { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaExpira { get; set; }

    public int? IdCompaniaPredeterminada { get; set; }

    public int IdPerfil { get; set; }

    /// <summary>
    /// This navigation is nullable to match IdCompaniaPredeterminada, so a user without a default
    /// company has null here, unlike IdPerfilNavigation.
    /// </summary>
    public virtual Compania? IdCompaniaPredeterminadaNavigation { get; set; }

    public virtual ICollection<Almacene> AlmaceneIdUsuarioRegistroNavigations { get; set; } = new List<Almacene>();

    public virtual ICollection<Almacene> AlmaceneIdUsuarioUltimaModificacionNavigations { get; set; } = new List<Almacene>();

    /// <summary>
    /// Only one inverse collection is declared for Auditorium, not a registration and modification
    /// pair.
    /// </summary>
    public virtual ICollection<Auditorium> Auditoria { get; set; } = new List<Auditorium>();

    public virtual ICollection<CategoriasCliente> CategoriasClienteIdUsuarioRegistroNavigations { get; set; } = new List<CategoriasCliente>();

    public virtual ICollection<CategoriasCliente> CategoriasClienteIdUsuarioUltimaModificacionNavigations { get; set; } = new List<CategoriasCliente>();

    public virtual ICollection<CondicionCredito> CondicionCreditoIdUsuarioRegistroNavigations { get; set; } = new List<CondicionCredito>();

    public virtual ICollection<CondicionCredito> CondicionCreditoIdUsuarioUltimaModificacionNavigations { get; set; } = new List<CondicionCredito>();

    public virtual Perfil IdPerfilNavigation { get; set; } = null!;

    /// <summary>
    /// For Impuesto the pair is named Modificacion and plain Usuario instead of Registro and
    /// UltimaModificacion.
    /// </summary>
    public virtual ICollection<Impuesto> ImpuestoIdUsuarioModificacionNavigations { get; set; } = new List<Impuesto>();

    public virtual ICollection<Impuesto> ImpuestoIdUsuarioNavigations { get; set; } = new List<Impuesto>();

    public virtual ICollection<TiposCliente> TiposClienteIdUsuarioRegistroNavigations { get; set; } = new List<TiposCliente>();

    public virtual ICollection<TiposCliente> TiposClienteIdUsuarioUltimaModificacionNavigations { get; set; } = new List<TiposCliente>();

    public virtual ICollection<Unidade> UnidadeIdUsuarioRegistroNavigations { get; set; } = new List<Unidade>();

    public virtual ICollection<Unidade> UnidadeIdUsuarioUltimaModificacionNavigations { get; set; } = new List<Unidade>();
}
