/*
 * Bottom of that chain. Each row points to its SisCiudade through the int IdCiudad and
 * IdCiudadNavigation, and lists the NomEmpleado rows linked to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SisSector
{
    public int IdSector { get; set; }

    public int IdCiudad { get; set; }

    public string? SecNombre { get; set; }

    public virtual SisCiudade IdCiudadNavigation { get; set; } = null!;

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();
}
