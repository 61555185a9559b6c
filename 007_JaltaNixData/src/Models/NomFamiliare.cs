/*
 * Flat record tied to a company code and an employee code, with no object references, that repeats
 * one four-field group per slot across nine slots: a name string, two more strings and a char
 * flag.
 */
namespace JaltaNix.Data.Models;

public partial class NomFamiliare
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public string? NomPadre { get; set; }

    public string? DirPadre { get; set; }

    public string? TelPadre { get; set; }

    /// <summary>
    /// Each char flag defaults to '\0' when never assigned, a value distinct from any printable
    /// flag, so an unset flag matches neither of the values a caller might test for.
    /// </summary>
    public char FallPadre { get; set; }

    public string? NomMadre { get; set; }

    public string? DirMadre { get; set; }

    public string? TelMadre { get; set; }

    public char FallMadre { get; set; }

    public string? NomPareja { get; set; }

    public string? DirPareja { get; set; }

    public string? TelPareja { get; set; }

    public char FallPareja { get; set; }

    public string? NomAbuelo { get; set; }

    public string? DirAbuelo { get; set; }

    public string? TelAbuelo { get; set; }

    public char FallAbuelo { get; set; }

    public string? NomAbuela { get; set; }

    public string? DirAbuela { get; set; }

    public string? TelAbuela { get; set; }

    public char FallAbuela { get; set; }

    /// <summary>
    /// Child slots are fixed at four numbered groups; supporting a fifth means adding properties,
    /// not appending to a collection.
    /// </summary>
    public string? Hijo1 { get; set; }

    public string? DirHijo1 { get; set; }

    public string? TelHijo1 { get; set; }

    public char FallHijo1 { get; set; }

    public string? Hijo2 { get; set; }

    public string? DirHijo2 { get; set; }

    public string? TelHijo2 { get; set; }

    public char FallHijo2 { get; set; }

    public string? Hijo3 { get; set; }

    public string? DirHijo3 { get; set; }

    public string? TelHijo3 { get; set; }

    public char FallHijo3 { get; set; }

    public string? Hijo4 { get; set; }

    public string? DirHijo4 { get; set; }

    public string? TelHijo4 { get; set; }

    public char FallHijo4 { get; set; }
}
