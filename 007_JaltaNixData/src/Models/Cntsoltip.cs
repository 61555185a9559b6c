/*
 * Carries one Cntsoltip record: text codes, the status char Esttip and decimal amounts, plus the
 * Configuracione records linked to it, which in turn hold a single Cntsoltip reference.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Cntsoltip
{
    public decimal Ordtip { get; set; }

    public string? CiaCodigo { get; set; }

    public string? Tiptip { get; set; }

    public string? Destip { get; set; }

    public char Esttip { get; set; }

    public decimal Mondeb { get; set; }

    public decimal Moncre { get; set; }

    public string? Protip { get; set; }

    public string? Llatip { get; set; }

    public string? Sectip { get; set; }

    public decimal Montip { get; set; }

    /// <summary>
    /// Declared non-nullable, yet a new instance holds null here until Tiptra is assigned.
    /// </summary>
    public string Tiptra { get; set; } = null!;

    public string? Cxptip { get; set; }

    public virtual ICollection<Configuracione> Configuraciones { get; set; } = new List<Configuracione>();
}
