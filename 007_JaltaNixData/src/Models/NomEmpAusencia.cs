/*
 * Records one NomEmpAusencia with an AusFecha to AusFechaf span, a type id, an int
 * ConfiguracionDias, optional notes and links to its type, company and NomEmpleado.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class NomEmpAusencia
{
    public int IdAusencia { get; set; }

    public string? CiaCodigo { get; set; }

    public int IdTipoAusencia { get; set; }

    public string EmpCod { get; set; }

    public DateOnly AusFecha { get; set; }

    /// <summary>
    /// Both ends are DateOnly, so the span has day precision with no time part.
    /// </summary>
    public DateOnly AusFechaf { get; set; }

    public string? AusNota { get; set; }

    public string? AusNotificada { get; set; }

    public int ConfiguracionDias { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual NomTipoAusencia IdTipoAusenciaNavigation { get; set; }

    public virtual NomEmpleado NomEmpleado { get; set; }
}
