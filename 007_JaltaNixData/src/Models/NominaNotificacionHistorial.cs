/*
 * Log row per company recording a DateTime, an optional payroll id, a sequence number, a char
 * state and a bool flag, with an int Id of its own.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NominaNotificacionHistorial
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public DateTime FechaRegistro { get; set; }

    public int? IdNomina { get; set; }

    public int SecuenciaNomina { get; set; }

    public char EstadoNomina { get; set; }

    public bool NotificacionProcesada { get; set; }
}
