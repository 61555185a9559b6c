/*
 * Holds one row with two integer keys, optional company and employee codes, two integers beside a
 * required TiposDescuento, and navigations to each of these.
 */
namespace JaltaNix.Data.Models;

public partial class OtrosDescuento
{
    public int Serial { get; set; }

    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int TipoSecuencia { get; set; }

    public int TipoId { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomEmpleado? NomEmpleado { get; set; }

    /// <summary>
    /// Non-nullable, yet it starts null through null! until it is assigned.
    /// </summary>
    public virtual TiposDescuento Tipo { get; set; } = null!;
}
