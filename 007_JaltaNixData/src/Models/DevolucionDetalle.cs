/*
 * Describes one product line of a return with its date, quantity and amount, an optional reason,
 * and references to the unit, product and parent return.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class DevolucionDetalle
{
    public DateOnly Fecha { get; set; }

    /// <summary>
    /// Cantidad and Monto are double, not decimal, so sums over them can carry binary rounding
    /// error.
    /// </summary>
    public double Cantidad { get; set; }

    public double Monto { get; set; }

    public int? IdMotivo { get; set; }

    public string? OtroMotivo { get; set; }

    public string? ImgMotivo { get; set; }

    public int Recno { get; set; }

    public string? UniqueId { get; set; }

    public int IdUnidad { get; set; }

    public int IdDetalle { get; set; }

    public string? ProdCodigo { get; set; }

    public string? CiaCodigo { get; set; }

    public virtual InvUnidade IdUnidadNavigation { get; set; } = null!;

    public virtual InvProducto RecnoNavigation { get; set; } = null!;

    public virtual Devolucione Unique { get; set; } = null!;
}
