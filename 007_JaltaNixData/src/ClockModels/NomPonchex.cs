/*
 * One punch row with the employee code and name, the company code, a date, a separate text time
 * and the Archivo, Ip and NombreEquipo text.
 */
namespace JaltaNix.Data.ClockModels;

public class NomPonchex
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public string? EmpNom { get; set; }

    public DateOnly Fecha { get; set; }

    public string? Hora { get; set; }

    public string? Archivo { get; set; }

    public string? Ip { get; set; }

    public string NombreEquipo { get; set; }

    public int? IdHorario { get; set; }

    public virtual EmpHorario? IdHorarioNavigation { get; set; }

    /// <summary>
    /// null! only silences the nullable warning; the reference stays null until it is assigned.
    /// </summary>
    public virtual NomEmpleado NomEmpleado { get; set; } = null!;
}
