/*
 * Holds a named type for a company code and the ReportTemplate objects linked to it, a collection
 * that starts empty.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class ReportTemplatesType
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string Name { get; set; } = null!;

    public virtual ICollection<ReportTemplate> ReportTemplates { get; set; } = new List<ReportTemplate>();
}
