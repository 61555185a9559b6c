/*
 * Holds one CxcRuta entry per company and int RutaCodigo, with a name, an optional decimal
 * RutaOrden and a Liquidacion collection that starts empty.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class CxcRuta
{
    public string CiaCodigo { get; set; } = null!;

    public int RutaCodigo { get; set; }

    public string RutaNombre { get; set; } = null!;

    public decimal? RutaOrden { get; set; }

    public virtual ICollection<Liquidacion> Liquidacions { get; set; } = new List<Liquidacion>();
}
