/*
 * Describes one Modulo with code, name, resource name, raw Imagen bytes that stay null until
 * assigned, and the Pantalla objects tied to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Modulo
{
    public int Id { get; set; }

    public string Codigo { get; set; }

    public string Nombre { get; set; }

    public byte[] Imagen { get; set; }

    public string NombreRecurso { get; set; }

    public virtual ICollection<Pantalla> Pantallas { get; set; } = new List<Pantalla>();
}
