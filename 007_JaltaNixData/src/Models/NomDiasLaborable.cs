/*
 * Describes one day entry with a short DiaSemana, an EsLaborable flag, a short TipoDia and decimal
 * HorasLaborables, plus an optional Configuracione link.
 */
namespace JaltaNix.Data.Models;

public partial class NomDiasLaborable
{
    public int Id { get; set; }

    public string? CiaCodigo { get; set; }

    public short DiaSemana { get; set; }

    public bool EsLaborable { get; set; }

    public short TipoDia { get; set; }

    public decimal HorasLaborables { get; set; }

    public virtual Configuracione? CiaCodigoNavigation { get; set; }
}
