/*
 * Defines InvMovHead as a plain data holder with no methods, so all reading, saving and relating
 * of rows happens in code that uses it. Scalar properties hold the row's values. Two virtual
 * collections, CxcFacturas and Devoluciones, hold related CxcFactura and Devolucione objects. The
 * three leading fields, CiaCodigo, MovTransaccion and MovCodigo, also open InvMovHeadx and
 * InvMovItem with the same types. InvMovItem refers back to this class through its
 * MovSecuenciaNavigation property.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.Models;

public partial class InvMovHead
{
    /// <summary>
    /// CiaCodigo and MovCodigo use = null!, so the compiler treats them as non-null, but a newly
    /// constructed instance still holds null in both until they are assigned.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// A char defaults to '\0' on a new instance, so MovTransaccion and every other plain char flag
    /// below holds that value until set, not a space or a letter.
    /// </summary>
    public char MovTransaccion { get; set; }

    public string MovCodigo { get; set; } = null!;

    /// <summary>
    /// MovFecha and MovFechaf are DateOnly? and have no time part; null means no date was given,
    /// not a minimum date.
    /// </summary>
    public DateOnly? MovFecha { get; set; }

    public string? MovCliesupl { get; set; }

    public string? MovCliesupln { get; set; }

    public string? MovCliesupld { get; set; }

    public string? MovCliesuplc { get; set; }

    public string? MovCliesuplt { get; set; }

    public DateOnly? MovFechaf { get; set; }

    public string? MovPedido { get; set; }

    public string? MovOrden { get; set; }

    public string? MovConsignacion { get; set; }

    /// <summary>
    /// Non-nullable decimals such as MovBruto start at 0m, so an unset amount looks the same as a
    /// real zero; nullable ones further down, such as MovEgreso and MovBalance, can tell the two
    /// apart.
    /// </summary>
    public decimal MovBruto { get; set; }

    public decimal MovItbis { get; set; }

    public decimal MovItbisret { get; set; }

    public decimal MovItbisp { get; set; }

    public decimal MovDescuento { get; set; }

    public decimal MovDescuentop { get; set; }

    public decimal MovFlete { get; set; }

    public decimal MovMonto { get; set; }

    public decimal MovOtros { get; set; }

    public decimal MovCondiciones { get; set; }

    public char MovCrecon { get; set; }

    public decimal MovMoncxp { get; set; }

    public char MovStatus { get; set; }

    public string? VendCodigo { get; set; }

    public string? CajeCodigo { get; set; }

    public string? FactCodigo { get; set; }

    public decimal MovEfectivo { get; set; }

    public decimal MovTarjeta { get; set; }

    public decimal MovBonos { get; set; }

    /// <summary>
    /// MovDevolucion is a decimal amount, while MovDevolucionn further down is a string; the
    /// near-identical names are separate fields with different types.
    /// </summary>
    public decimal MovDevolucion { get; set; }

    public decimal MovCheque { get; set; }

    public decimal MovCredito { get; set; }

    public decimal MovDevuelta { get; set; }

    /// <summary>
    /// MovRma is a decimal, while MovRma1, MovRma2 and MovRma3 below are three separate strings.
    /// </summary>
    public decimal MovRma { get; set; }

    public decimal MovAnticipo { get; set; }

    /// <summary>
    /// MovEgresos (decimal, defaults to 0m) and MovEgreso (decimal?, defaults to null) are two
    /// distinct properties despite their nearly equal names.
    /// </summary>
    public decimal MovEgresos { get; set; }

    public decimal MovCantimp { get; set; }

    public char MovProcedencia { get; set; }

    public decimal MovMontous { get; set; }

    public decimal MovFleteus { get; set; }

    public decimal MovTasa { get; set; }

    public string? MovNotas1 { get; set; }

    public string? MovNotas2 { get; set; }

    public string? MovGrupo { get; set; }

    public decimal MovGasto1 { get; set; }

    public decimal MovGasto2 { get; set; }

    public decimal MovGasto3 { get; set; }

    public decimal MovGasto4 { get; set; }

    public decimal MovGasto5 { get; set; }

    public decimal MovGasto6 { get; set; }

    public decimal MovFactor { get; set; }

    public char MovSino { get; set; }

    public char MovCierre { get; set; }

    public decimal MovMontod { get; set; }

    public decimal MovMontou { get; set; }

    public string? MovAlmacen1 { get; set; }

    public string? MovAlmacen2 { get; set; }

    public char MovAutorizado { get; set; }

    public decimal MovInteres { get; set; }

    public decimal MovTotbruto { get; set; }

    public decimal MovTotneto { get; set; }

    public string? MovTarjetan { get; set; }

    public decimal MovSemana { get; set; }

    public decimal MovPrebulto { get; set; }

    public decimal MovBultos { get; set; }

    public char MovPrecio { get; set; }

    public char MovTipo { get; set; }

    public decimal MovEnviado { get; set; }

    public string? MovDevolucionn { get; set; }

    public string? MovDev1 { get; set; }

    public string? MovDev2 { get; set; }

    public string? MovDev3 { get; set; }

    public string? MovChequen { get; set; }

    public char MovNcftp { get; set; }

    public string? MovRma1 { get; set; }

    public string? MovRma2 { get; set; }

    public string? MovRma3 { get; set; }

    public string? MovAnt1 { get; set; }

    public string? MovAnt2 { get; set; }

    public string? MovAnt3 { get; set; }

    /// <summary>
    /// MovFechah and MovDatetime are strings, not date types, so code that compares or sorts them
    /// has to parse them first; nothing here rejects an empty or malformed value.
    /// </summary>
    public string? MovFechah { get; set; }

    public string? MovPagare { get; set; }

    public string? MovUsuario { get; set; }

    public string? MovDatetime { get; set; }

    /// <summary>
    /// MovGrupo1 is a nullable char, unlike the string MovGrupo above.
    /// </summary>
    public char? MovGrupo1 { get; set; }

    public decimal? MovEgreso { get; set; }

    public string? NotaCredito { get; set; }

    public string? Contrato { get; set; }

    public string? Detalle { get; set; }

    public string? Det01 { get; set; }

    public string? Det02 { get; set; }

    public string? Det03 { get; set; }

    public string? Cedula { get; set; }

    public string? MovNcf { get; set; }

    public string? Tip { get; set; }

    public string? CajaCod { get; set; }

    /// <summary>
    /// MovSecuencia is a non-null int here, while InvMovItem keeps an int? of the same name beside
    /// its MovSecuenciaNavigation to this class.
    /// </summary>
    public int MovSecuencia { get; set; }

    public string? Rzo { get; set; }

    public char? Zon { get; set; }

    public string? Des { get; set; }

    public string? Bul { get; set; }

    public string? Bul1 { get; set; }

    /// <summary>
    /// Both collections start as empty List instances, so a new head can be enumerated or added to
    /// without a null check. Because they are virtual, Entity Framework Core lazy-loading proxies
    /// can override them when such proxies are in use.
    /// </summary>
    public virtual ICollection<CxcFactura> CxcFacturas { get; set; } = new List<CxcFactura>();

    public virtual ICollection<Devolucione> Devoluciones { get; set; } = new List<Devolucione>();

    public string? MovCliesuplr { get; set; }

    public string? MovNumtar { get; set; }

    public string? MovBancot { get; set; }

    public string? MovNumcheq { get; set; }

    public string? MovBenef { get; set; }

    public string? MovBancoc { get; set; }

    public string? MovTipotar { get; set; }

    public string? MovRazonsocial { get; set; }

    public string? Numcen { get; set; }

    public decimal? MovBalance { get; set; }

    /// <summary>
    /// TconCodigo, MovReferenciacnt, MovAttachmentFile and the other non-nullable strings that have
    /// no initializer hold null on a new instance despite their declared type, so reading one
    /// before it is assigned yields null.
    /// </summary>
    public string TconCodigo { get; set; }

    public string? MovAviso { get; set; }

    public string? MovSolped { get; set; }

    public string? MovApartado { get; set; }

    public decimal? SerCodigo { get; set; }

    public int? MovPuntosgen { get; set; }

    public decimal MovSecuenciacuadre { get; set; }

    /// <summary>
    /// bool? flags such as MovFacturado have three states, and null is neither true nor false, so
    /// each check has to decide how to treat it.
    /// </summary>
    public bool? MovFacturado { get; set; }

    public int? CodigoTarpref { get; set; }

    public int? PtosGenerados { get; set; }

    public string? FactOrigen { get; set; }

    public int? TipoDevId { get; set; }

    /// <summary>
    /// MovClasificacion and MovTipoItbis are short and default to 0 when unset.
    /// </summary>
    public short MovClasificacion { get; set; }

    public short MovTipoItbis { get; set; }

    public string? PedidoNumcen { get; set; }

    public int? MovSecuenciarecarga { get; set; }

    public bool? MovHasidoimprimida { get; set; }

    public string? MovNif { get; set; }

    public bool? MovAutorizaModificar { get; set; }

    public decimal? MovRecargo { get; set; }

    public string MovReferenciacnt { get; set; }

    public string? MovBanco { get; set; }

    public DateOnly? MovFechacarta { get; set; }

    public int? IdMoneda { get; set; }

    public string MovAttachmentFile { get; set; }

    public bool? MovItbisRetenido { get; set; }

    public decimal? MovMontoley { get; set; }

    public decimal? PorcAumentoFactTarj { get; set; }

    public int? MovBoletasGeneradas { get; set; }

    public bool? MovProduccionCerrada { get; set; }

    public int? ProduccionId { get; set; }

    public bool? FacturaRanchera { get; set; }

    public bool? MovFactseguro { get; set; }

    public bool? BoletasImpresas { get; set; }

    public decimal? MovCoberturaDevolucion { get; set; }

    public bool? MovCobrada { get; set; }

    public int? MovSecuenciaPedido { get; set; }

    public decimal? MovBonoEmpresarial { get; set; }

    public int? MobileBoxQuantity { get; set; }

    /// <summary>
    /// IdClasificacionVenta is non-nullable and defaults to 0, while InvMovHeadx spells its
    /// counterpart IdClasificacionVentas and makes it int?.
    /// </summary>
    public int IdClasificacionVenta { get; set; }

    public string CodigoRepartidor { get; set; }

    public bool? MovSincronizada { get; set; }

    public decimal? PorcientoAplicado { get; set; }

    public string NumeroLoteria { get; set; }

    public int? MovSecuenciaCotizacion { get; set; }

    public string MovCodigoCotizacion { get; set; }

    public string NumcenCotizacion { get; set; }

    public bool? ItbisExonerado { get; set; }

    public decimal? MovPropinaVoluntaria { get; set; }

    public bool? MovEntregadomicilio { get; set; }

    public int? IdOrigenventa { get; set; }

    public decimal? MovTransferencia { get; set; }

    public string MovComprobantetransf { get; set; }

    public string MovCuentatransf { get; set; }

    public string MovNcfelectronico { get; set; }

    /// <summary>
    /// MovFechavencecfe and MovFechafirmaencf are DateOnly? like MovFecha, while the strings beside
    /// them have no initializer and start null.
    /// </summary>
    public DateOnly? MovFechavencecfe { get; set; }

    public string MovCodigoseguridadcfe { get; set; }

    public string MovUrlncfelectronico { get; set; }

    public DateOnly? MovFechafirmaencf { get; set; }

    public int? IdTipomodificacionecf { get; set; }
}
