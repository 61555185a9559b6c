/*
 * Holds one Cntretip record: Tiptip and order, description, status char, three amount decimals,
 * several code strings and optional flags, with the Cntrefam, Cntretra and Configuracione records
 * that reference it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Cntretip
{
    public string CiaCodigo { get; set; } = null!;

    public string Tiptip { get; set; } = null!;

    public decimal Ordtip { get; set; }

    public string Destip { get; set; } = null!;

    public char Esttip { get; set; }

    public decimal Mondeb { get; set; }

    public decimal Moncre { get; set; }

    public decimal Montip { get; set; }

    public string Protip { get; set; } = null!;

    public string Llatip { get; set; } = null!;

    public string Sectip { get; set; } = null!;

    public string Cxptip { get; set; } = null!;

    /// <summary>
    /// Both flags are bool?, so null is a third state apart from false.
    /// </summary>
    public bool? TipoNovistaprevia { get; set; }

    public bool? UsarModulosAuxiliares { get; set; }

    public string? TipoCuecue { get; set; }

    public virtual ICollection<Cntrefam> Cntrefams { get; set; } = new List<Cntrefam>();

    public virtual ICollection<Cntretra> Cntretras { get; set; } = new List<Cntretra>();

    public virtual ICollection<Configuracione> Configuraciones { get; set; } = new List<Configuracione>();
}
