/*
 * Represents a return document with date, hour, total, coordinates as text, state flags and a
 * signature, owning its lines and referring to an InvMovHead and a Liquidacion.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class Devolucione
{
    public int DocSecuencia { get; set; }

    public string? CiaCodigo { get; set; }

    public int IdRepartidor { get; set; }

    public DateOnly Fecha { get; set; }

    public TimeOnly Hora { get; set; }

    public double Total { get; set; }

    public string? Estado { get; set; }

    public string? Latitud { get; set; }

    public string? Longitud { get; set; }

    /// <summary>
    /// Completa and Enviada are independent booleans; nothing here enforces an order between them.
    /// </summary>
    public bool Completa { get; set; }

    public int IdLiquidacion { get; set; }

    public bool Enviada { get; set; }

    public int IdMotivo { get; set; }
    public int Id { get; set; }

    public string? OtroMotivo { get; set; }

    public string? ImgMotivo { get; set; }

    public string? UniqueId { get; set; }

    public string? Firma { get; set; }

    /// <summary>
    /// Starts as an empty list so lines can be added without a null check; Total is not derived
    /// from them here.
    /// </summary>
    public virtual ICollection<DevolucionDetalle> DevolucionDetalles { get; set; } = new List<DevolucionDetalle>();

    public virtual InvMovHead DocSecuenciaNavigation { get; set; } = null!;

    public virtual Liquidacion IdLiquidacionNavigation { get; set; } = null!;
}
