/*
 * Holds one DeliveryInvoice record, with the date and time kept apart as DateOnly and TimeOnly. It
 * also has a Signature string, Longitud and Latitud stored as text, and a DetailDeliveryInvoice
 * collection that starts empty.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class DeliveryInvoice
{
    public int IdLiquidacion { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public bool Enviado { get; set; }

    public DateOnly Fecha { get; set; }

    public TimeOnly Hora { get; set; }

    public string Signature { get; set; } = null!;

    public int MovSecuencia { get; set; }

    public int Id { get; set; }

    public int IdRepartidor { get; set; }

    public string UniqueId { get; set; } = null!;

    public string Longitud { get; set; } = null!;

    public string Latitud { get; set; } = null!;

    public string ClieCodigo { get; set; } = null!;

    public virtual ICollection<DetailDeliveryInvoice> DetailDeliveryInvoices { get; set; } = new List<DetailDeliveryInvoice>();
}
