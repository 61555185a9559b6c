/*
 * Holds one record in which every scalar field except Id is nullable, so a new Perfil can carry
 * only its key; it also lists linked Cliente, Usuario and Vendedore objects, and each of those
 * collections starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Perfil
{
    public int Id { get; set; }

    public string? Nombre { get; set; }

    public string? Apellido { get; set; }

    public string? SegundoNombre { get; set; }

    public string? SegundoApellido { get; set; }

    /// <summary>
    /// A bool? has three states: true, false or unset.
    /// </summary>
    public bool? PersonaFisica { get; set; }

    public DateOnly? FechaNacimiento { get; set; }

    public string? Trato { get; set; }

    public string? Telefono1 { get; set; }

    public string? Telefono2 { get; set; }

    public string? Email { get; set; }

    /// <summary>
    /// DateTime? keeps the time of day, unlike the DateOnly? above.
    /// </summary>
    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual ICollection<Usuario> Usuarios { get; set; } = new List<Usuario>();

    public virtual ICollection<Vendedore> Vendedores { get; set; } = new List<Vendedore>();
}
