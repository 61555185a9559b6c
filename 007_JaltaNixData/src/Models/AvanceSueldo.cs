/*
 * Plain record with no navigations. CiaCodigo and EmpCod are stored only as strings, and Fecha is
 * a DateOnly with no time part.
 */
namespace JaltaNix.Data.Models;

public partial class AvanceSueldo
{
    public int AvanceId { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public int Id { get; set; }

    public int TipoSecuencia { get; set; }

    public string EmpCod { get; set; } = null!;

    public decimal Monto { get; set; }

    public DateOnly Fecha { get; set; }

    public string? AutorizadoId { get; set; }

    public string? Nota { get; set; }
}
