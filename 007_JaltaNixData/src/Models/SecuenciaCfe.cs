/*
 * Declares only an integer Id in this part of the partial class.
 */
namespace JaltaNix.Data.Models;

public partial class SecuenciaCfe
{
    public int Id { get; set; }
}
