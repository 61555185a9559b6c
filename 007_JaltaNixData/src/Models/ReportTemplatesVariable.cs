/*
 * Holds an Id and a required company code together with its SisCompania.
 */
namespace JaltaNix.Data.Models;

public partial class ReportTemplatesVariable
{
    public int Id { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
