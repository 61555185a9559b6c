/*
 * Describes one Monedum with name, symbol and code, plus collections of related Cliente, Compania,
 * DenominacionesEfectivo and SisPaise objects.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Monedum
{
    public int Id { get; set; }

    public string Nombre { get; set; }

    public string Simbolo { get; set; }

    public string Codigo { get; set; }

    /// <summary>
    /// Each collection here starts as an empty List, so adding to it on a new instance needs no
    /// null check.
    /// </summary>
    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual ICollection<Compania> Compania { get; set; } = new List<Compania>();

    public virtual ICollection<DenominacionesEfectivo> DenominacionesEfectivos { get; set; } = new List<DenominacionesEfectivo>();

    public virtual ICollection<SisPaise> Pais { get; set; } = new List<SisPaise>();
}
