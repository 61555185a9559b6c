/*
 * Holds one line of a movement. The movement is named by CiaCodigo, MovTransaccion and MovCodigo,
 * and the document the line applies to by FactCodigo and FactPagare, alongside amounts, balances
 * and an ItemStatus char. These links are plain strings with no navigation properties, so nothing
 * here checks that the referenced header or invoice exists.
 */
using System;

namespace JaltaNix.Data.Models;

public class CxcMovItem
{
    public string CiaCodigo { get; set; } = null!;

    public string MovTransaccion { get; set; } = null!;

    public string MovCodigo { get; set; } = null!;

    public string FactCodigo { get; set; } = null!;

    public string FactPagare { get; set; } = null!;

    public DateOnly? MovFecha { get; set; }

    public string ItemNota { get; set; } = null!;

    public decimal ItemMonto { get; set; }

    public decimal ItemDescuento { get; set; }

    public decimal ItemBalfactura { get; set; }

    public decimal ItemBalpagare { get; set; }

    public char ItemStatus { get; set; }

    public decimal ItemEnviado { get; set; }

    public string ClieCodigo { get; set; } = null!;

    public string ClieNombre { get; set; } = null!;

    public string Numcen { get; set; } = null!;

    public string FactNumcen { get; set; } = null!;

    /// <summary>
    /// ItemMonc, ItemDedc, ItemMoni and ItemDedi are nullable decimals and may be null. ItemMonto
    /// and ItemDescuento, by contrast, read 0 when unset.
    /// </summary>
    public decimal? ItemMonc { get; set; }

    public decimal? ItemDedc { get; set; }

    public decimal? ItemMoni { get; set; }

    public decimal? ItemDedi { get; set; }

    public decimal ItemDescretitbis { get; set; }

    public short ItemTipori { get; set; }

    public decimal? ItemRetenciongob { get; set; }

    public decimal? ItemDescuentolocal { get; set; }

    public decimal? ItemMontolocal { get; set; }

    public decimal? TasaMoneda { get; set; }

    public decimal? ItemItbis { get; set; }

    public string ItemNcfcomision { get; set; } = null!;
}
