/*
 * Holds a company's nullable CriterioAntiguedadSaldo setting and audit fields, tied by IdCompania
 * alone, with no Compania reference object.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class ConfiguracionCxc
{
    public int IdCompania { get; set; }

    public int? CriterioAntiguedadSaldo { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }
}
