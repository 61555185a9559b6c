/*
 * Holds per-day labor and break times for the schedule given by IdHorario; every time field and
 * the schedule reference may be null.
 */
namespace JaltaNix.Data.Models;

public partial class EmpHorariosDetalle
{
    public int IdHorario { get; set; }

    public string? EmpDias { get; set; }

    public string? InicioLabor { get; set; }

    public string? FinalLabor { get; set; }

    public string? InicioDescanso { get; set; }

    public string? FinalDescanso { get; set; }

    public virtual EmpHorario? IdHorarioNavigation { get; set; }
}
