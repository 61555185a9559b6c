/*
 * One detail row of a schedule, tied to its EmpHorario both by the IdHorario key and by the
 * IdHorarioNavigation reference.
 */
namespace JaltaNix.Data.ClockModels;

public class EmpHorariosDetalle
{
    public int IdHorario { get; set; }

    public string? EmpDias { get; set; }

    public string? InicioLabor { get; set; }

    public string? FinalLabor { get; set; }

    public string? InicioDescanso { get; set; }

    public string? FinalDescanso { get; set; }

    public virtual EmpHorario? IdHorarioNavigation { get; set; }
}
