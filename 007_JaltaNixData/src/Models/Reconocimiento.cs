/*
 * Holds one dated Nota for a company and employee, tied to a required Motivo through IdMotivo.
 */
namespace JaltaNix.Data.Models;

public partial class Reconocimiento
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public int IdMotivo { get; set; }

    public DateOnly Fecha { get; set; }

    /// <summary>
    /// Nullable, unlike Fecha and IdMotivo.
    /// </summary>
    public string? Nota { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual Motivo IdMotivoNavigation { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }
}
