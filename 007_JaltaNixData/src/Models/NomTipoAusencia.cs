/*
 * Lookup entry with an int id, a required name, an optional note and a bool, plus an initially
 * empty collection, named in the singular, of NomEmpAusencia records.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomTipoAusencia
{
    public int IdTipoAusencia { get; set; }

    public string TipoAusNombre { get; set; } = null!;

    public string? TipoAusNota { get; set; }

    public bool TipoDescontar { get; set; }

    public virtual ICollection<NomEmpAusencia> NomEmpAusencia { get; set; } = new List<NomEmpAusencia>();
}
