/*
 * Middle link of the chain SisPaise, SisProvincium, SisCiudade, SisSector. It belongs to one
 * SisPaise through IdPais and IdPaisNavigation, and lists its SisCiudade rows and linked
 * NomEmpleado rows.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SisProvincium
{
    public int IdPais { get; set; }

    public int IdProvincia { get; set; }

    public string? ProvNombre { get; set; }

    public virtual SisPaise IdPaisNavigation { get; set; } = null!;

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();

    public virtual ICollection<SisCiudade> SisCiudades { get; set; } = new List<SisCiudade>();
}
