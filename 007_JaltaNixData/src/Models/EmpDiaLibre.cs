/*
 * Links an employee, by company and employee code, to one day stored as text.
 */
namespace JaltaNix.Data.Models;

public partial class EmpDiaLibre
{
    public string CiaCodigo { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public string Dia { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;
}
