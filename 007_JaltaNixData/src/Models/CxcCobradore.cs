/*
 * Describes one CxcCobradore under CiaCodigo and CobrCodigo, a field name CxcCliente also carries,
 * with contact text, a decimal CobrComision, an optional CobrEstado, an EmpCod and a required
 * IdParametrocomision.
 */
namespace JaltaNix.Data.Models;

public partial class CxcCobradore
{
    public string? CiaCodigo { get; set; }

    public string? CobrCodigo { get; set; }

    public string? CobrNombre { get; set; }

    public string? CobrDireccion { get; set; }

    public string? CobrTelefono { get; set; }

    public string? CobrBeeper { get; set; }

    public decimal CobrComision { get; set; }

    public int? CobrEstado { get; set; }

    public string? Usuario { get; set; }

    public string? UsuaFecha { get; set; }

    public string? EmpCod { get; set; }

    public int IdParametrocomision { get; set; }
}
