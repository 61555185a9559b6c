/*
 * Holds one CxcFactura record. Amounts are decimal, one-letter codes are char, dates are
 * DateOnly?, and an optional InvMovHead link is made through MovSecuencia. Nothing here computes
 * or checks how amounts such as FactBruto, FactItbis, FactDescuento and FactMonto relate, and
 * nothing keeps FactBalance below FactMonto. Any such rule has to hold wherever the values are
 * set.
 */
using System;

namespace JaltaNix.Data.Models;

public class CxcFactura
{
    public string CiaCodigo { get; set; } = null!;

    public string FactTipo { get; set; } = null!;

    public string FactCodigo { get; set; } = null!;

    public string FactPagare { get; set; } = null!;

    public string FactComprobante { get; set; } = null!;

    public string ClieCodigo { get; set; } = null!;

    public string ClieNombre { get; set; } = null!;

    public string VendCodigo { get; set; } = null!;

    public string CobrCodigo { get; set; } = null!;

    public string ZonaCodigo { get; set; } = null!;

    public decimal FactBruto { get; set; }

    public decimal FactItbis { get; set; }

    public decimal FactFlete { get; set; }

    public decimal FactDescuento { get; set; }

    public decimal FactAvance { get; set; }

    public decimal FactMonto { get; set; }

    public decimal FactBalance { get; set; }

    public decimal FactCondiciones { get; set; }

    /// <summary>
    /// A char holds exactly one UTF-16 code unit and reads '\0' on a new instance, which differs
    /// from any letter code. FactStatus, FactEstdep and MovMarcada behave the same way.
    /// </summary>
    public char FactItbisincl { get; set; }

    /// <summary>
    /// DateOnly keeps only a calendar date, with no time of day or time zone. Null means no date is
    /// stored, so date comparisons must deal with null first.
    /// </summary>
    public DateOnly? FactFecha { get; set; }

    public DateOnly? FactVence { get; set; }

    public char FactStatus { get; set; }

    public decimal FactDescpago { get; set; }

    public DateOnly? FactFup { get; set; }

    public decimal FactMup { get; set; }

    public DateOnly? FactFecdep { get; set; }

    public char FactEstdep { get; set; }

    public string FactSistema { get; set; } = null!;

    public string FactObs1 { get; set; } = null!;

    public string FactObs2 { get; set; } = null!;

    public string FactNumdep { get; set; } = null!;

    public decimal MovInteres { get; set; }

    public decimal MovCapital { get; set; }

    public decimal MovTotbruto { get; set; }

    public decimal MovTotneto { get; set; }

    public decimal MovBruto { get; set; }

    public decimal MovNeto { get; set; }

    public char MovMarcada { get; set; }

    public string MovPagare { get; set; } = null!;

    public string MovOrden { get; set; } = null!;

    public decimal MovComision { get; set; }

    /// <summary>
    /// This is a non-nullable int, so it reads 0 until assigned. MovSecuencia further down is
    /// nullable and can be absent.
    /// </summary>
    public int FactSecuencia { get; set; }

    public char? Zon { get; set; }

    public decimal? Exento { get; set; }

    public decimal? FactBali { get; set; }

    public decimal? FactBalc { get; set; }

    public decimal? FactCkfut { get; set; }

    public string Numcen { get; set; } = null!;

    public string? FactCkdocu { get; set; }

    public string? BancCodigo { get; set; }

    public decimal? MovMonto { get; set; }

    public decimal? MovEfectivo { get; set; }

    public decimal? MovTarjeta { get; set; }

    public decimal? MovCheque { get; set; }

    public short? MovEnviado { get; set; }

    public string? MovBanco { get; set; }

    public string MovAttachmentFile { get; set; } = null!;

    public int? IdMoneda { get; set; }

    public decimal? MovTasa { get; set; }

    public bool? FacturaRecurrente { get; set; }

    public string? FacturaOriginal { get; set; }

    public bool? FactConacuerdo { get; set; }

    public string? FactNcf { get; set; }

    public bool? FactEntregada { get; set; }

    public decimal? FactTasainteres { get; set; }

    public bool? FactEsprestamo { get; set; }

    public bool? FactPrestamoefectivo { get; set; }

    public string? CodigoCaja { get; set; }

    public string? FactNumegreso { get; set; }

    public string? FactTipodocumentocnt { get; set; }

    public string? FactDocumentocnt { get; set; }

    /// <summary>
    /// MovSecuencia and MovSecuenciaNavigation are both nullable, so a record with no related
    /// InvMovHead can be represented. Code that reads the navigation must check it for null.
    /// </summary>
    public int? MovSecuencia { get; set; }

    public virtual InvMovHead? MovSecuenciaNavigation { get; set; }
}
