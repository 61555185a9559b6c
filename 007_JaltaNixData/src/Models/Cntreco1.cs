/*
 * Holds one Cntreco1 record for a Codban: two balance decimals, Inicon and Fincon strings, start
 * and end DateOnly values and a status char, with references to SisCompania and Cntrebat.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class Cntreco1
{
    public string CiaCodigo { get; set; } = null!;

    public string Numcon { get; set; } = null!;

    public string Codban { get; set; } = null!;

    public decimal Balcon { get; set; }

    public decimal Babcon { get; set; }

    public string Inicon { get; set; } = null!;

    public string Fincon { get; set; } = null!;

    public DateOnly Fechainic { get; set; }

    public DateOnly Fechafin { get; set; }

    public char Estcon { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Cntrebat Cntrebat { get; set; } = null!;
}
