/*
 * Holds one Monto with Notas under EmpCod and TipoSecuencia, linked to an Encabezado, a
 * NomEmpleado and a TiposNomina through IdNavigation, which starts null despite its non-nullable
 * type.
 */
namespace JaltaNix.Data.Models;

public partial class Comisione
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int TipoSecuencia { get; set; }

    public decimal Monto { get; set; }

    public string? Notas { get; set; }

    public int IdComision { get; set; }

    public virtual Encabezado? Encabezado { get; set; }

    public virtual TiposNomina IdNavigation { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
