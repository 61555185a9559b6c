/*
 * Holds one CxcMovHead record per company, transaction and code. It carries the amount in several
 * parts (MovEfectivo, MovCheque, MovTarjeta, MovOtros, MontoTransferencia), client details copied
 * as text, many tax and retention figures, electronic document fields, and a required SisCompania
 * reference. Every member is a plain auto-property, so MovMonto is never checked against the
 * parts. Money comes in two forms: non-nullable decimal reads 0 when unset, while decimal? can be
 * null. Sums that mix the two therefore need null handling, such as treating null as 0m.
 */
using System;

namespace JaltaNix.Data.Models;

public class CxcMovHead
{
    public string CiaCodigo { get; set; } = null!;

    public string MovTransaccion { get; set; } = null!;

    public string MovCodigo { get; set; } = null!;

    public string MovComprobante { get; set; } = null!;

    public decimal MovMonto { get; set; }

    public DateOnly? MovFecha { get; set; }

    /// <summary>
    /// MovFecha is a DateOnly?, but this is a string. Any date it holds is text and is neither
    /// parsed nor validated here.
    /// </summary>
    public string? MovFechacomp { get; set; }

    public decimal MovDescuento { get; set; }

    public string DepaCodigo { get; set; } = null!;

    public string CobrCodigo { get; set; } = null!;

    public string MovCuenta { get; set; } = null!;

    public string ClieCodigo { get; set; } = null!;

    public string ClieNombre { get; set; } = null!;

    public string ClieDireccion { get; set; } = null!;

    public string ClieTelefonos { get; set; } = null!;

    public decimal MovComision { get; set; }

    public decimal MovBalclie { get; set; }

    public string MovNota1 { get; set; } = null!;

    public string MovNota2 { get; set; } = null!;

    public decimal MovEfectivo { get; set; }

    public decimal MovCheque { get; set; }

    public string MovCheqnum { get; set; } = null!;

    public string BancCodigock { get; set; } = null!;

    public decimal MovTarjeta { get; set; }

    public string MovTarjnum { get; set; } = null!;

    public string BancCodigotj { get; set; } = null!;

    public decimal MovOtros { get; set; }

    public string MovOtrosnota { get; set; } = null!;

    public char MovStatus { get; set; }

    public string MovSistema { get; set; } = null!;

    public string MovUsuario { get; set; } = null!;

    /// <summary>
    /// This value is a string rather than a DateTime. Sorting or comparing by it is ordinal text
    /// comparison unless the caller parses it first.
    /// </summary>
    public string MovDatetime { get; set; } = null!;

    public decimal MovMontou { get; set; }

    public char MovCierre { get; set; }

    public decimal MovMora { get; set; }

    public char MovAutoriza { get; set; }

    public decimal MovOrden { get; set; }

    public char MovLetra { get; set; }

    public decimal MovModificada { get; set; }

    public string MovNcf { get; set; } = null!;

    public string MovNc { get; set; } = null!;

    public decimal MovDescuentog { get; set; }

    public decimal MovDescuentop { get; set; }

    public decimal MovComisionb { get; set; }

    public decimal MovTipopago { get; set; }

    public decimal MovEnviado { get; set; }

    /// <summary>
    /// This is a non-nullable int that reads 0 on a new instance. CxcFactura.MovSecuencia has the
    /// same name but is an int?, so matching the two means handling null on the invoice side.
    /// </summary>
    public int MovSecuencia { get; set; }

    public string? Caja { get; set; }

    /// <summary>
    /// MovBalclie is a non-nullable decimal, while MovBalance and MovBalcliente are decimal?. These
    /// are three separate properties, so setting one never changes the others.
    /// </summary>
    public decimal? MovBalance { get; set; }

    public string MovCuentack { get; set; } = null!;

    public string MovCuentatj { get; set; } = null!;

    public string IdChofer { get; set; } = null!;

    public string? MovNcfactura { get; set; }

    public string? MovFactncf { get; set; }

    public decimal? MovBalcliente { get; set; }

    public decimal? MovUsado { get; set; }

    public string? MovAnticipo { get; set; }

    public DateOnly? MovFechad { get; set; }

    public char? MovCancelado { get; set; }

    public decimal MovSecuenciacuadre { get; set; }

    public string? MovApartado { get; set; }

    public short MovViaBanco { get; set; }

    public decimal MovRetitbis { get; set; }

    public short MovTipori { get; set; }

    public string ProdReferencia { get; set; } = null!;

    public string SerieCodigo { get; set; } = null!;

    public int CntSerial { get; set; }

    public string MovCajero { get; set; } = null!;

    public string Numcen { get; set; } = null!;

    public string NumcenFactura { get; set; } = null!;

    public string BancCodigoOtro { get; set; } = null!;

    public string MovCntdocu { get; set; } = null!;

    public string MovReferenciacnt { get; set; } = null!;

    /// <summary>
    /// IdMoneda and MovTasa are both nullable, so a record may carry no currency id or no rate.
    /// Code that converts amounts must decide what to do when either one is null.
    /// </summary>
    public int? IdMoneda { get; set; }

    public decimal? MovTasa { get; set; }

    public string NumeroGiftcard { get; set; } = null!;

    public int? CodigoGiftcard { get; set; }

    public bool? GiftcardActiva { get; set; }

    public decimal? MovDevuelta { get; set; }

    public string? MovCodigoMovil { get; set; }

    public int? TipoTarj { get; set; }

    public string? MovCodigoChkfut { get; set; }

    public decimal? MovAvances { get; set; }

    public bool? MovNoaplicacomision { get; set; }

    public DateOnly? MovFechancf { get; set; }

    public string MovAttachmentFile { get; set; } = null!;

    public decimal? MovItbis { get; set; }

    public decimal? ItemRetenciongob { get; set; }

    public string? BancCodigoRetencion { get; set; }

    public string? ReferenciaRetencion { get; set; }

    public short? TipoReferenciaRetencion { get; set; }

    public DateOnly? FechaDeposito { get; set; }

    /// <summary>
    /// MovDescuentolocal and MovMontolocal are nullable partners of the non-nullable MovDescuento
    /// and MovMonto. Nothing here derives either from the other or from MovTasa.
    /// </summary>
    public decimal? MovDescuentolocal { get; set; }

    public decimal? MovMontolocal { get; set; }

    public string ReferenciaTransferencia { get; set; } = null!;

    public string BancoTransferencia { get; set; } = null!;

    public string? MovDetallepago { get; set; }

    public int? TipoIngreso { get; set; }

    public DateOnly? FechaRetencion { get; set; }

    public decimal? ItbisRetenidoTerceros { get; set; }

    public decimal? ItbisPercibido { get; set; }

    public decimal? RetencionRentaTerceros { get; set; }

    public decimal? IsrPercibido { get; set; }

    public decimal? ImpuestoSelectivo { get; set; }

    public decimal? OtrosImpuestos { get; set; }

    public decimal? MovMontoservicios { get; set; }

    public decimal? MovMontobienes { get; set; }

    public decimal? MovItbissujetoprop { get; set; }

    public decimal? MovItbisagregadocosto { get; set; }

    public decimal? MovItbisporadelantar { get; set; }

    public decimal? MovItbispercibidocompras { get; set; }

    public string? MovTiporetencion { get; set; }

    public decimal? MovIsrpercibidocompras { get; set; }

    public string? MovFormapago { get; set; }

    public decimal? MovImpuestoselectivo { get; set; }

    public decimal? MovOtrosimpuestos { get; set; }

    public decimal? MovPropinalegal { get; set; }

    public int? IdAnticipoCxp { get; set; }

    public string? NumeroAuxiliarCnt { get; set; }

    /// <summary>
    /// This is a non-nullable int, so it reads 0 until assigned. An unset value cannot be told
    /// apart from a stored 0.
    /// </summary>
    public int IdWebservices { get; set; }

    public string? MovNcfelectronico { get; set; }

    public string? MovCodigoseguridadcfe { get; set; }

    public string? MovUrlncfelectronico { get; set; }

    public DateOnly? MovFechafirmaencf { get; set; }

    public DateOnly? MovFechavencecfe { get; set; }

    public int IdTipomodificacionecf { get; set; }

    public decimal MontoTransferencia { get; set; }

    /// <summary>
    /// This reference is declared non-nullable with null!, so a new instance holds null here until
    /// it is set or loaded. Accessing a member through it before then throws
    /// NullReferenceException.
    /// </summary>
    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
