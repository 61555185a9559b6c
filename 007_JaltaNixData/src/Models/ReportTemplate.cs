/*
 * Holds one named template as bytes for a company code and ReportTemplatesType, with CreatedBy and
 * timestamps.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class ReportTemplate
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public int IdType { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Raw bytes; null! only silences the compiler warning, so a new instance has no array until
    /// one is assigned.
    /// </summary>
    public byte[] TemplateFile { get; set; } = null!;

    public string? Description { get; set; }

    public string? CreatedBy { get; set; }

    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// Nullable, unlike CreatedAt.
    /// </summary>
    public DateTime? UpdatedAt { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual ReportTemplatesType IdTypeNavigation { get; set; } = null!;
}
