/*
 * Join row linking one course record to one employee through IdCapacitaciones, EmpCod and
 * CiaCodigo, with both navigations required.
 */
namespace JaltaNix.Data.Models;

public partial class CapacitacionesEmpleado
{
    public int IdCapacitaciones { get; set; }

    public string EmpCod { get; set; } = null!;

    public string CiaCodigo { get; set; } = null!;

    public virtual Capacitacione IdCapacitacionesNavigation { get; set; } = null!;

    public virtual NomEmpleado NomEmpleado { get; set; } = null!;
}
