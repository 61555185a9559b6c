/*
 * Holds one Cntrecue record: descriptive strings, several single-char codes and several debit and
 * credit decimal pairs, together with the Cntrebat and Configuracione records that reference it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Cntrecue
{
    public string CiaCodigo { get; set; } = null!;

    public string Cuecue { get; set; } = null!;

    public string Descue { get; set; } = null!;

    public string Concue { get; set; } = null!;

    public string Depcue { get; set; } = null!;

    public char Tipcue { get; set; }

    public char Natcue { get; set; }

    public decimal Inicue { get; set; }

    public decimal Nivcue { get; set; }

    public decimal Auxcue { get; set; }

    public char Estcue { get; set; }

    public char Varcue { get; set; }

    public string? Famcue { get; set; }

    public char Idecue { get; set; }

    /// <summary>
    /// Debit and credit totals come in Deb/Cre pairs (actual, mes, ante, pasad, acum) plus Inicue,
    /// Iniant and Inipas. The class only stores them and never updates one from another, so any
    /// balance derived from them is not computed here.
    /// </summary>
    public decimal Debactual { get; set; }

    public decimal Creactual { get; set; }

    public decimal Debmes { get; set; }

    public decimal Cremes { get; set; }

    public decimal Debante { get; set; }

    public decimal Creante { get; set; }

    public decimal Debpasad { get; set; }

    public decimal Crepasad { get; set; }

    public decimal Iniant { get; set; }

    public decimal Inipas { get; set; }

    public decimal Debacum { get; set; }

    public decimal Creacum { get; set; }

    public string Cuenta { get; set; } = null!;

    /// <summary>
    /// Unlike the other single-char codes in this class, Grupo is a nullable char, so it can be
    /// absent.
    /// </summary>
    public char? Grupo { get; set; }

    public int? CodigoAuditoria { get; set; }

    public int? IdMoneda { get; set; }

    public int? IdProyecto { get; set; }

    public string NombreExtranjero { get; set; } = null!;

    public bool? CuentaMonetaria { get; set; }

    public virtual ICollection<Cntrebat> Cntrebats { get; set; } = new List<Cntrebat>();

    public virtual ICollection<Configuracione> Configuraciones { get; set; } = new List<Configuracione>();
}
