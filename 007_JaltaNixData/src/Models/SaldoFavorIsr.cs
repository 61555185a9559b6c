/*
 * Holds one decimal amount for a company, an employee and an Ano.
 */
namespace JaltaNix.Data.Models;

public partial class SaldoFavorIsr
{
    public int IdIsrSaldoFavor { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    /// <summary>
    /// A string, not a number, so it can hold text in any format.
    /// </summary>
    public string? Ano { get; set; }

    public decimal MontoIsrFavor { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
