/*
 * Holds one record: an integer key, a required TipopNombre and a collection of linked
 * NomEmppermiso objects that starts empty.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomTippermiso
{
    public int IdTipopermiso { get; set; }

    public string TipopNombre { get; set; } = null!;

    public virtual ICollection<NomEmppermiso> NomEmppermisos { get; set; } = new List<NomEmppermiso>();
}
