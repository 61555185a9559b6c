/*
 * Holds one Cntretra record identified by Pertra, Lottra, Tiptra, Doctra and Diatra. It carries
 * Montra, Balance, Tasa, Prima and Comtc decimals, three Obst strings, Fechatra and
 * FechaDigitacion, and Codban and Suplidor codes. It also holds ItbisRetenido and IsrRetenido,
 * Conciliado and Entregado flags, and an optional AttachmentFile, with references to SisCompania
 * and Cntretip.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class Cntretra
{
    public string CiaCodigo { get; set; } = null!;

    public string Pertra { get; set; } = null!;

    public string Lottra { get; set; } = null!;

    public string Tiptra { get; set; } = null!;

    public string Doctra { get; set; } = null!;

    public string Diatra { get; set; } = null!;

    public string Cantra { get; set; } = null!;

    public char Postra { get; set; }

    public string Contra { get; set; } = null!;

    public string Digtra { get; set; } = null!;

    public char Esttra { get; set; }

    /// <summary>
    /// Montra, Balance, Prima and Tasa are independent stored decimals, and no property here
    /// computes one from the others.
    /// </summary>
    public decimal Montra { get; set; }

    public string Usutra { get; set; } = null!;

    public string Codban { get; set; } = null!;

    public char Pase { get; set; }

    public string Distra { get; set; } = null!;

    public decimal Comtc { get; set; }

    public short Imp { get; set; }

    public string Obst01 { get; set; } = null!;

    public string Obst02 { get; set; } = null!;

    public string Obst03 { get; set; } = null!;

    public decimal Prima { get; set; }

    public string Reftra { get; set; } = null!;

    public decimal Balance { get; set; }

    public DateOnly? Fechatra { get; set; }

    public string Suplidor { get; set; } = null!;

    public string Afecta { get; set; } = null!;

    public string Documento { get; set; } = null!;

    public string Sucursal { get; set; } = null!;

    /// <summary>
    /// Dep01 to Dep05 mirror the nullable Dep slots on Cntrebat, so unset slots read null, not 0.
    /// </summary>
    public decimal? Dep01 { get; set; }

    public decimal? Dep02 { get; set; }

    public decimal? Dep03 { get; set; }

    public decimal? Dep04 { get; set; }

    public decimal? Dep05 { get; set; }

    public int CntSerial { get; set; }

    public char Estado { get; set; }

    public decimal Tasa { get; set; }

    public string Origen { get; set; } = null!;

    public int IdMoneda { get; set; }

    public string? AttachmentFile { get; set; }

    public bool? Entregado { get; set; }

    /// <summary>
    /// Conciliado and FechaConciliado are set separately, so a record can carry a date while the
    /// flag is null or false. Readers should check both.
    /// </summary>
    public bool? Conciliado { get; set; }

    public DateOnly? FechaConciliado { get; set; }

    public decimal? ItbisRetenido { get; set; }

    public decimal? IsrRetenido { get; set; }

    public DateTime? FechaDigitacion { get; set; }

    public int? IdFacturacxc { get; set; }

    /// <summary>
    /// Recurrente is a plain bool, so an unset record reads false.
    /// </summary>
    public bool Recurrente { get; set; }

    public string? MovNcf { get; set; }

    public string? TipoGasto { get; set; }

    public string? Recibidopor { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;

    public virtual Cntretip Cntretip { get; set; } = null!;
}
