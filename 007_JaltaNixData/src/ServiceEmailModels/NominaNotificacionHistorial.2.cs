using System;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class NominaNotificacionHistorial
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// estado_nomina
    /// </summary>
    public char EstadoNomina { get; set; }

    /// <summary>
    /// Must not have Kind Utc when saved, because the column is timestamp without time zone.
    /// </summary>
    public DateTime FechaRegistro { get; set; }

    /// <summary>
    /// Nullable, so a notification may exist without a payroll id.
    /// </summary>
    public int? IdNomina { get; set; }

    public bool NotificacionProcesada { get; set; }

    public int SecuenciaNomina { get; set; }
}
