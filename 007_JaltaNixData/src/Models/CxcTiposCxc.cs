/*
 * Holds one type entry per company: a code, a name, two more code strings and audit text.
 * UsuaFecha is a string, so it is never parsed as a date here.
 */
namespace JaltaNix.Data.Models;

public class CxcTiposCxc
{
    public string CiaCodigo { get; set; } = null!;

    public string TipoCodigo { get; set; } = null!;

    public string? TipoCuepri { get; set; }

    public string TipoNombre { get; set; } = null!;

    public int Codigo { get; set; }

    public string TipoCuecue { get; set; } = null!;

    public string Usuario { get; set; } = null!;

    public string UsuaFecha { get; set; } = null!;
}
