/*
 * Holds an Id, a required Compania reached through IdCompania, and a collection of Cliente
 * objects.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Ruta
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
