/*
 * Table row of four numbered from-to decimal bands, each with a same-numbered percentage, plus an
 * optional date range and a bool; band n pairs Desdevn, Hastavn and Porcien by number alone.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomTablaisr
{
    public string? CiaCodigo { get; set; }

    public string? Codigo { get; set; }

    /// <summary>
    /// Either date bound may be null, so a range check must handle an open start or an open end.
    /// </summary>
    public DateOnly? Desdef { get; set; }

    public DateOnly? Hastaf { get; set; }

    public decimal Desdev1 { get; set; }

    public decimal Hastav1 { get; set; }

    public decimal Desdev2 { get; set; }

    public decimal Hastav2 { get; set; }

    public decimal Desdev3 { get; set; }

    public decimal Hastav3 { get; set; }

    public decimal Desdev4 { get; set; }

    public decimal Hastav4 { get; set; }

    public decimal Porcie1 { get; set; }

    public decimal Porcie2 { get; set; }

    public decimal Porcie3 { get; set; }

    public decimal Porcie4 { get; set; }

    public bool Descontar { get; set; }
}
