/*
 * Ties a UsuaItem and CiaCodigo to a SisCodigo, with navigations to SisUsuario and SisCompania.
 * Neither of those classes holds a collection of this type.
 */
namespace JaltaNix.Data.Models;

public class SisMovSis
{
    public decimal UsuaItem { get; set; }

    public virtual SisUsuario SisUsuario { get; set; } = null!;

    public string CiaCodigo { get; set; } = null!;

    public virtual SisCompania SisCompania { get; set; } = null!;

    /// <summary>
    /// Nullable, and unlike CiaCodigo it has no navigation of its own.
    /// </summary>
    public string? CiaCodigo2 { get; set; }

    public string SisCodigo { get; set; } = null!;
}
