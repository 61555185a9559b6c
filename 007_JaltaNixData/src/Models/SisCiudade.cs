/*
 * Holds one record keyed by IdCiudad, with IdPais and IdProvincia, an optional CiuNombre, a
 * required SisProvincium and collections of linked NomConfLiquidacionInfo, NomEmpleado and
 * SisSector objects.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class SisCiudade
{
    public int IdCiudad { get; set; }

    public int IdPais { get; set; }

    public int IdProvincia { get; set; }

    public string? CiuNombre { get; set; }

    /// <summary>
    /// Non-nullable, yet it starts null through null! until it is assigned.
    /// </summary>
    public virtual SisProvincium SisProvincium { get; set; } = null!;

    public virtual ICollection<NomConfLiquidacionInfo> NomConfLiquidacionInfos { get; set; } = new List<NomConfLiquidacionInfo>();

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();

    public virtual ICollection<SisSector> SisSectors { get; set; } = new List<SisSector>();
}
