/*
 * Category row owned by a company; Clientes lists the Cliente rows that point at it.
 */
namespace JaltaNix.Data.Models;

public partial class CategoriasCliente
{
    public int Id { get; set; }

    public string Codigo { get; set; } = null!;

    public string Nombre { get; set; } = null!;

    public int IdCompania { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    /// <summary>
    /// Unlike the nullable dates above, both user ids are required ints, so an unset one reads as
    /// 0.
    /// </summary>
    public int IdUsuarioRegistro { get; set; }

    public int IdUsuarioUltimaModificacion { get; set; }

    public virtual ICollection<Cliente> Clientes { get; set; } = new List<Cliente>();

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
