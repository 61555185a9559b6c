/*
 * Holds an int Id and a required Nombre, with a collection of Pantalla rows that starts empty.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SubModulo
{
    public int Id { get; set; }

    public string Nombre { get; set; } = null!;

    public virtual ICollection<Pantalla> Pantallas { get; set; } = new List<Pantalla>();
}
