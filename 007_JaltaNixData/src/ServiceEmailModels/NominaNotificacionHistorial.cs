/*
 * Log row for a payroll notification, tied to a company and a payroll sequence; IdNomina may be
 * null.
 */
using System;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class NominaNotificacionHistorial
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public DateTime FechaRegistro { get; set; }

    public int? IdNomina { get; set; }

    public int SecuenciaNomina { get; set; }

    /// <summary>
    /// estado_nomina
    /// </summary>
    public char EstadoNomina { get; set; }

    /// <summary>
    /// Non-nullable, so a new row reads as false until it is set.
    /// </summary>
    public bool NotificacionProcesada { get; set; }
}
