/*
 * Defines a work schedule whose entry, exit, labor and break times are all strings, with punch
 * window limits, flexibility settings and overtime, and lists the per-day details, employee links
 * and punch records tied to it. No time parsing happens here, so every reader must agree on the
 * string format.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class EmpHorario
{
    /// <summary>
    /// Unlike the other entry and exit times, this one is nullable.
    /// </summary>
    public string? EmpMentrada { get; set; }

    public string EmpMsalida { get; set; } = null!;

    public string EmpVentrada { get; set; } = null!;

    public string EmpVsalida { get; set; } = null!;

    public string EmpDias { get; set; } = null!;

    public string NomHorario { get; set; } = null!;

    public string? CodHorario { get; set; }

    public bool? HorCorrido { get; set; }

    public string InicioLabor { get; set; } = null!;

    public string FinalLabor { get; set; } = null!;

    public string InicioDescanso { get; set; } = null!;

    public string FinalDescanso { get; set; } = null!;

    public int Id { get; set; }

    public string? HoraMinimaParaPonchar { get; set; }

    public string? HoraMaximaParaPonchar { get; set; }

    public bool Flexible { get; set; }

    /// <summary>
    /// Nullable while Flexible is not, so Flexible can be true with no entry margin set.
    /// </summary>
    public int? FlexibilidadEntrada { get; set; }

    public int HorasExtras { get; set; }

    public bool UsaHorarioNocturno { get; set; }
    public virtual ICollection<EmpHorariosDetalle> EmpHorariosDetalles { get; set; } = new List<EmpHorariosDetalle>();

    public virtual ICollection<NomEmpleadoEmpHorario> NomEmpleadoEmpHorarios { get; set; } = new List<NomEmpleadoEmpHorario>();

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();

    public virtual ICollection<NomPonchex> NomPonchexes { get; set; } = new List<NomPonchex>();
}
