/*
 * Holds a row tied to both a SisCompania and a SisPeriodo. It repeats the non-null CiaCodigo and
 * Numper strings that SisPeriodo also carries, and its type appears in the SisLotes collections of
 * both.
 */
using System;

namespace JaltaNix.Data.Models;

public class SisLote
{
    public string CiaCodigo { get; set; } = null!;

    public string Numper { get; set; } = null!;

    public string Numlot { get; set; } = null!;

    /// <summary>
    /// Inilot and Finlot are plain strings, so comparing them is textual unless they are parsed
    /// first.
    /// </summary>
    public string? Inilot { get; set; }

    public string? Finlot { get; set; }

    public string? Obslot { get; set; }

    public char Estlot { get; set; }

    public char Invpase { get; set; }

    public DateOnly? Lotdia { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual SisPeriodo SisPeriodo { get; set; } = null!;
}
