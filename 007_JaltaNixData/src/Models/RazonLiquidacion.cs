/*
 * Holds an integer Id and a required Descripcion string.
 */
namespace JaltaNix.Data.Models;

public partial class RazonLiquidacion
{
    public int Id { get; set; }

    public string Descripcion { get; set; } = null!;
}
