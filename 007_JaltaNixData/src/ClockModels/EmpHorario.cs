/*
 * Holds one schedule: its name, flags and text time bounds, and links it to its detail rows, to
 * the employees assigned to it and to the punch rows tagged with it.
 */
namespace JaltaNix.Data.ClockModels;

public class EmpHorario
{
    public string? EmpDias { get; set; }

    public string? NomHorario { get; set; }

    public int Id { get; set; }

    public bool Flexible { get; set; }

    /// <summary>
    /// Nullable, unlike Flexible and HorasExtras, so a missing value stays distinct from zero.
    /// </summary>
    public int? FlexibilidadEntrada { get; set; }

    public int HorasExtras { get; set; }

    public string? InicioDescanso { get; set; }

    public string? FinalDescanso { get; set; }

    public string? HoraMinimaParaPonchar { get; set; }

    public string? HoraMaximaParaPonchar { get; set; }

    /// <summary>
    /// Each collection starts as an empty list, so it can be enumerated without a null check unless
    /// it is reassigned.
    /// </summary>
    public virtual ICollection<EmpHorariosDetalle> EmpHorariosDetalles { get; set; } = new List<EmpHorariosDetalle>();

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();

    public virtual ICollection<NomPonchex> NomPonchexes { get; set; } = new List<NomPonchex>();
}
