/*
 * Top of the chain SisPaise, SisProvincium, SisCiudade, SisSector. Each SisProvincium points back
 * here through IdPaisNavigation, and NomEmpleado rows can link at this level and below.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SisPaise
{
    public int IdPais { get; set; }

    public string? PaisNombre { get; set; }

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();

    public virtual ICollection<SisProvincium> SisProvincia { get; set; } = new List<SisProvincium>();
}
