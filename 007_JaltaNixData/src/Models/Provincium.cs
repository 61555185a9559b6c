/*
 * Holds an Id and collections of Ciudad, Cliente and Sucursale objects, each starting as an empty
 * list.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Provincium
{
    public int Id { get; set; }

    public virtual ICollection<Ciudad> Ciudads { get; set; } = new List<Ciudad>();

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual ICollection<Sucursale> Sucursales { get; set; } = new List<Sucursale>();
}
