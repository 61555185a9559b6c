/*
 * Holds an Id and a required CxcRepartidore reached through IdRepartidor.
 */
namespace JaltaNix.Data.Models;

public partial class ProductAuditHead
{
    public int Id { get; set; }

    public int IdRepartidor { get; set; }

    public virtual CxcRepartidore IdRepartidorNavigation { get; set; } = null!;
}
