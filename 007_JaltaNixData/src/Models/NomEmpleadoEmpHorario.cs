/*
 * Links a CiaCodigo and EmpCod pair to one EmpHorario by IdHorario, with a char? Descripcion and
 * an optional NomEmpleado.
 */
namespace JaltaNix.Data.Models;

public partial class NomEmpleadoEmpHorario
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int IdHorario { get; set; }

    public char? Descripcion { get; set; }

    public virtual EmpHorario IdHorarioNavigation { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
