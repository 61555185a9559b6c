/*
 * Records a supervisor within a company: a code, a name, a key, a maximum discount and a set of
 * permission flags covering item deletion, price changes, sales without stock, and invoice
 * cancellation, voiding and reprinting. Optional employee and user ids and audit fields complete
 * the record.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class Supervisore
{
    public int Id { get; set; }

    public int IdCompania { get; set; }

    public string? Codigo { get; set; }

    public string? Nombre { get; set; }

    public string? Clave { get; set; }

    public decimal? DescuentoMaximo { get; set; }

    /// <summary>
    /// Each permission flag is bool?, so null is a third state distinct from false, and readers
    /// must decide how to treat it.
    /// </summary>
    public bool? BorrarItems { get; set; }

    public bool? ModificarPrecio { get; set; }

    public bool? VentaSinexistencia { get; set; }

    public bool? BorrarFacturasespera { get; set; }

    public bool? ConsultarProductos { get; set; }

    public bool? CancelarFactura { get; set; }

    public bool? AnularFacturas { get; set; }

    public bool? PrecioMenorcosto { get; set; }

    public bool? PrecioMenorminimo { get; set; }

    public bool? CambiarCantidad { get; set; }

    public bool? ReimprimirFactura { get; set; }

    public int? IdEmpleado { get; set; }

    public int? IdUsuario { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
