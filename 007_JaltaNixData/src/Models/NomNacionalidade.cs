/*
 * Lookup entry with an int id, a required name and an optional flag, holding lists of the
 * employees and configuration records that refer to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomNacionalidade
{
    public int NacionalidadId { get; set; }

    public string NacNombre { get; set; } = null!;

    /// <summary>
    /// Three-state bool: null is distinct from false.
    /// </summary>
    public bool? NacNoaplicaretenciones { get; set; }

    public virtual ICollection<NomConfLiquidacionInfo> NomConfLiquidacionInfos { get; set; } = new List<NomConfLiquidacionInfo>();

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();
}
