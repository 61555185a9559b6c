/*
 * Declares only an integer Id in this part of the partial class.
 */
namespace JaltaNix.Data.Models;

public partial class PrestamosNomina
{
    public int Id { get; set; }
}
