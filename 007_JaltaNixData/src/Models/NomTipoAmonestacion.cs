/*
 * Lookup entry with an int id, a required name and an optional note, holding an initially empty
 * list of the NomEmpAmonestacione records that refer to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomTipoAmonestacion
{
    public int IdTipoAmonestacion { get; set; }

    public string TipoAmoNombre { get; set; } = null!;

    public string? TipoAmoNota { get; set; }

    public virtual ICollection<NomEmpAmonestacione> NomEmpAmonestaciones { get; set; } = new List<NomEmpAmonestacione>();
}
