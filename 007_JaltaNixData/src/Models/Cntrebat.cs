/*
 * Holds one Cntrebat record for a company: name, location, phone and several code strings, balance
 * and amount decimals, five nullable Dep values, flags and currency ids. It owns collections of
 * the Cntbancocentro and Cntreco1 records that point back to it through their Cntrebat property.
 * It also references its SisCompania and a Cntrecue through Cuecue. No member here computes or
 * validates anything.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Cntrebat
{
    public string CiaCodigo { get; set; } = null!;

    public string Cueban { get; set; } = null!;

    public decimal Balban { get; set; }

    public decimal Forban { get; set; }

    public decimal Tasban { get; set; }

    /// <summary>
    /// Non-nullable char fields default to the null character on a fresh instance, not to a space.
    /// </summary>
    public char Facban { get; set; }

    public short Activo { get; set; }

    public string Nomban { get; set; } = null!;

    public string Locban { get; set; } = null!;

    public string Paiban { get; set; } = null!;

    public string Telban { get; set; } = null!;

    public string Genban { get; set; } = null!;

    public char Tmo { get; set; }

    public string Rutban { get; set; } = null!;

    public string Cheban { get; set; } = null!;

    public string Depban { get; set; } = null!;

    public string Debban { get; set; } = null!;

    public string Creban { get; set; } = null!;

    public string Conban { get; set; } = null!;

    public string Ti1ban { get; set; } = null!;

    public string Ti2ban { get; set; } = null!;

    public string Ti3ban { get; set; } = null!;

    public string Ti4ban { get; set; } = null!;

    public string Rutaban { get; set; } = null!;

    public decimal Balance { get; set; }

    public decimal Montocon { get; set; }

    public string Tipban { get; set; } = null!;

    public string Cuecue { get; set; } = null!;

    public string Cod { get; set; } = null!;

    /// <summary>
    /// Dep01 to Dep05 are nullable, so an unset slot reads null rather than 0.
    /// </summary>
    public decimal? Dep01 { get; set; }

    public decimal? Dep02 { get; set; }

    public decimal? Dep03 { get; set; }

    public decimal? Dep04 { get; set; }

    public decimal? Dep05 { get; set; }

    public short Modtranscon { get; set; }

    public string Reportban { get; set; } = null!;

    /// <summary>
    /// ConfMoncodigo and IdMoneda are separate ints, and nothing here derives one from the other.
    /// </summary>
    public int ConfMoncodigo { get; set; }

    public string? Rnc { get; set; }

    public int Sectransban { get; set; }

    public bool Validarperban { get; set; }

    public int IdMoneda { get; set; }

    public virtual ICollection<Cntbancocentro> Cntbancocentros { get; set; } = new List<Cntbancocentro>();

    public virtual ICollection<Cntreco1> Cntreco1s { get; set; } = new List<Cntreco1>();

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Cntrecue CuecueNavigation { get; set; } = null!;
}
