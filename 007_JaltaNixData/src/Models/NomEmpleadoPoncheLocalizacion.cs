/*
 * Links a CiaCodigo and EmpCod pair to one PoncheLocalizacion by LocationId, with a char?
 * Descripcion and an optional NomEmpleado.
 */
namespace JaltaNix.Data.Models;

public partial class NomEmpleadoPoncheLocalizacion
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int LocationId { get; set; }

    public char? Descripcion { get; set; }

    public virtual PoncheLocalizacion Location { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
