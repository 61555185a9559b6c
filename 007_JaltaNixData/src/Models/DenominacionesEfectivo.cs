/*
 * Holds one Valor for a currency given by IdMoneda, with a required Monedum reference and an
 * EsBillete flag that may be null.
 */
namespace JaltaNix.Data.Models;

public class DenominacionesEfectivo
{
    public int Id { get; set; }

    public decimal? Valor { get; set; }

    public int IdMoneda { get; set; }

    public bool? EsBillete { get; set; }

    public virtual Monedum IdMonedaNavigation { get; set; } = null!;
}
