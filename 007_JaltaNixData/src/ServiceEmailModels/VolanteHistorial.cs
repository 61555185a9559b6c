using System;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class VolanteHistorial
{
    /// <summary>
    /// One row per employee for each pay run. EmailEnviado records whether that employee's slip was
    /// sent.
    /// Primary key; no default or sequence is configured for it in this model.
    /// </summary>
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// Must not have Kind Utc when saved.
    /// </summary>
    public DateTime FechaRegistro { get; set; }

    public int? IdNomina { get; set; }

    public int SecuenciaNomina { get; set; }

    public string EmpleadoCodigo { get; set; } = null!;

    public bool EmailEnviado { get; set; }
}
