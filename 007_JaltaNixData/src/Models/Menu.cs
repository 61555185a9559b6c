/*
 * Describes one Menu entry that belongs to a Modulo through ModuloId and groups a list of Pantalla
 * objects.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Menu
{
    public int Id { get; set; }

    public string Nombre { get; set; }

    public string Descripcion { get; set; }

    public int ModuloId { get; set; }

    public virtual Modulo Modulo { get; set; }

    public virtual ICollection<Pantalla> Pantallas { get; set; } = new List<Pantalla>();
}
