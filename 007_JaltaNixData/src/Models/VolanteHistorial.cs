/*
 * Records, for an employee code, a registration time, an optional company code and payroll id, a
 * payroll sequence number and whether an e-mail was sent.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class VolanteHistorial
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public string EmpleadoCodigo { get; set; } = null!;

    public DateTime FechaRegistro { get; set; }

    public int? IdNomina { get; set; }

    public int SecuenciaNomina { get; set; }

    public bool EmailEnviado { get; set; }
}
