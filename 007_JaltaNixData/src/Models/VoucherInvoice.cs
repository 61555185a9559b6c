/*
 * Heads a voucher for a settlement with a string UniqueId shared by its detail lines. It also
 * carries a date and time, an amount and a discount, a status, a note, company, center, customer
 * and collector codes, and payment forms. An optional send date, coordinates and a sent flag
 * complete it.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class VoucherInvoice
{
    public int IdLiquidacion { get; set; }

    public string UniqueId { get; set; } = null!;

    public DateOnly Fecha { get; set; }

    public TimeOnly Hora { get; set; }

    public decimal Monto { get; set; }

    public decimal Descuento { get; set; }

    public bool Estado { get; set; }

    public string? Nota { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string Numcen { get; set; } = null!;

    public string ClieCodigo { get; set; } = null!;

    public string CobrCodigo { get; set; } = null!;

    public string FormasPago { get; set; } = null!;

    public DateOnly? FechaEnvio { get; set; }

    /// <summary>
    /// Latitude and longitude are optional strings, so no numeric range is checked here.
    /// </summary>
    public string? Latitud { get; set; }

    public string? Longitud { get; set; }

    public bool Enviada { get; set; }

    public virtual ICollection<VoucherDetail> VoucherDetails { get; set; } = new List<VoucherDetail>();
}
