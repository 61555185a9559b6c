/*
 * Flat record of hour counts and amounts for one employee at one DateTime, with no id and no
 * object references; it mixes nullable and non-nullable numbers.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomPonchesReloj
{
    /// <summary>
    /// CantHorasNormales and CantHorasExtras are int? while CantHorasDobles is int and
    /// CantHorasNocturnas is decimal, so an unset value reads as null for the first two and 0 for
    /// the others.
    /// </summary>
    public int? CantHorasNormales { get; set; }

    public decimal? MontoHorasNormales { get; set; }

    public int? CantHorasExtras { get; set; }

    public decimal? MontoHorasExtras { get; set; }

    public DateTime FechaPonche { get; set; }

    public int CantHorasDobles { get; set; }

    public decimal MontoHorasDobles { get; set; }

    public decimal CantHorasNocturnas { get; set; }

    public decimal MontoHorasNocturnas { get; set; }

    public decimal? CantHorasFestivas { get; set; }

    public decimal? MontoHorasFestivas { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int CantHorasPonche { get; set; }
}
