namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

/// <summary>
/// What the audit query searches: a company and a date range, optionally one user (0 = all), one
/// action type and a text found in the table, process or key.
/// </summary>
public class AuditFiltros
{
    public string CiaCodigo { get; set; } = string.Empty;
    public DateTime FechaInicio { get; set; }
    public DateTime FechaFin { get; set; }
    public decimal UsuarioId { get; set; }
    public string? TipoAccion { get; set; }
    public string? Texto { get; set; }
}
