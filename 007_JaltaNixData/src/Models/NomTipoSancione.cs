/*
 * Lookup entry with an int id, a required name and an optional note, holding the NomEmpSancione
 * records that reference it through IdTipoSancion.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomTipoSancione
{
    public int IdTipoSancion { get; set; }

    public string TipoSanNombre { get; set; } = null!;

    public string? TipoSanNota { get; set; }

    public virtual ICollection<NomEmpSancione> NomEmpSanciones { get; set; } = new List<NomEmpSancione>();
}
