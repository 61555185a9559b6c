/*
 * Defines one NomCargo with a required name and optional note; each NomEmpleado in its list
 * carries a CargoId and Cargo navigation.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomCargo
{
    public int CargoId { get; set; }

    public string? CiaCodigo { get; set; }

    public string CargoNombre { get; set; } = null!;

    public string? CargoNota { get; set; }

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();
}
