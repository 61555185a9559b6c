/*
 * Dated course record owned by a company (SisCompania through CiaCodigo) and a Centro, with its
 * attendees listed in CapacitacionesEmpleados.
 */
namespace JaltaNix.Data.Models;

public partial class Capacitacione
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// Nothing here checks that FechaInicio comes before FechaFinal or that Fecha falls between
    /// them.
    /// </summary>
    public DateOnly FechaInicio { get; set; }

    public DateOnly FechaFinal { get; set; }

    public int IdCentro { get; set; }

    public DateOnly Fecha { get; set; }

    public decimal Horas { get; set; }

    public string? Curso { get; set; }

    public string? Nota { get; set; }

    public string? Intructores { get; set; }

    /// <summary>
    /// Starts as an empty list, so rows can be added without a null check.
    /// </summary>
    public virtual ICollection<CapacitacionesEmpleado> CapacitacionesEmpleados { get; set; } = new List<CapacitacionesEmpleado>();

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Centro IdCentroNavigation { get; set; } = null!;
}
