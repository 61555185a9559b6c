/*
 * Holds one Compania's ConfiguracionSi switches for shifts, token authorization, fiscal printers,
 * payment and product feature activations, plus audit fields. All values are nullable, so unset
 * means null rather than false.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class ConfiguracionSi
{
    public int IdCompania { get; set; }

    public bool? ManejaTurnos { get; set; }

    public bool? UsarFechaservidorTurnos { get; set; }

    public bool? PermitirTurnosFechaAnterior { get; set; }

    public bool? UsarTokenAutorizarTransacciones { get; set; }

    /// <summary>
    /// UsuarioToken, ContrasenaToken and the two token URLs are strings with no format or URL
    /// checks in this type, so callers must validate them before use.
    /// </summary>
    public string? UsuarioToken { get; set; }

    public string? ContrasenaToken { get; set; }

    public string? UrlValidacionToken { get; set; }

    public string? UrlActualizacionToken { get; set; }

    public bool? UsarImpresorasFiscales { get; set; }

    public bool? ActivarPos { get; set; }

    public bool? ActivarLotesProducto { get; set; }

    public bool? ActivarUbicacionesAlmacen { get; set; }

    public bool? ActivarVariantesProducto { get; set; }

    public bool? ActivarCardnet { get; set; }

    public bool? ActivarAzul { get; set; }

    public bool? ActivarRst { get; set; }

    public DateTime? FechaRegistro { get; set; }

    public DateTime? FechaModificacion { get; set; }

    public int? IdUsuarioRegistro { get; set; }

    public int? IdUsuarioUltimaModificacion { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
