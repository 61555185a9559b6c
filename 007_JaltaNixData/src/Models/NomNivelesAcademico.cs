/*
 * Lookup entry with an int id, a required name and an optional note, plus an initially empty list
 * of the employees linked to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomNivelesAcademico
{
    public int NivelId { get; set; }

    public string NivelNombre { get; set; } = null!;

    public string? NivelNota { get; set; }

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();
}
