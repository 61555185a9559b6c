using System.ComponentModel.DataAnnotations.Schema;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

/// <summary>
/// A row of AuditQueryService's grouped sis.auditoria query. The query names its columns in
/// quotes ("GroupKey", ...), so each property names its column: otherwise the context's snake_case
/// convention would look for group_key.
/// </summary>
public class GrupoAuditoriaRaw
{
    [Column("GroupKey")] public string GroupKey { get; set; } = string.Empty;
    [Column("FechaHora")] public DateTime FechaHora { get; set; }
    [Column("UsuarioId")] public decimal UsuarioId { get; set; }
    [Column("Proceso")] public string? Proceso { get; set; }
    [Column("TotalCambios")] public int TotalCambios { get; set; }
    [Column("TotalTablas")] public int TotalTablas { get; set; }
}
