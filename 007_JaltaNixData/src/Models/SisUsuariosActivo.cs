/*
 * Holds a row per Codigo with a short UsuaItem, a CiaCodigo, several text fields and a nullable
 * UsuaAuditar, and has no navigation properties. Matching a row to SisUsuario needs converting
 * UsuaItem from short to decimal.
 */
namespace JaltaNix.Data.Models;

public class SisUsuariosActivo
{
    public short UsuaItem { get; set; }

    public string? UsuaWindows { get; set; }

    public string? UsuaSistema { get; set; }

    public string? UsuaPrograma { get; set; }

    public string CiaCodigo { get; set; }

    public string? UsuaTerminal { get; set; }

    public string? UsuaDocumento { get; set; }

    public string? UsuaModulo { get; set; }

    public string? UsuaTransaccion { get; set; }

    public bool? UsuaAuditar { get; set; }

    public int Codigo { get; set; }

    public string? UsuaNumcen { get; set; }
}
