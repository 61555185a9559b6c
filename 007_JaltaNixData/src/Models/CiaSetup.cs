/*
 * Holds configuration values for one company as a flat set of properties: text notes, inventory,
 * receivables, payables and closing options, and decimal, short, char and bool flags, plus a link
 * to the SisCompania it belongs to. The class has no behavior of its own. Callers read and write
 * each property directly, and because it is partial it can gain members from other files.
 * CiaCodigo and CiaCodigoNavigation both point at the company, and nothing in this class keeps the
 * two in step, so code that changes one must set the other itself.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class CiaSetup
{
    /// <summary>
    /// Declared non-nullable but initialized with null!, which only silences the compiler. A newly
    /// constructed instance holds null here until CiaCodigo is assigned, so code that builds one by
    /// hand must set it before use.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public string? SisNota1 { get; set; }

    public string? SisNota2 { get; set; }

    public string? SisNota3 { get; set; }

    public string? SisNota4 { get; set; }

    public string? SisNota5 { get; set; }

    public string? SisNota6 { get; set; }

    /// <summary>
    /// These options are typed decimal, not bool or short like the flags further down, so a check
    /// such as InvNegativo == 1 compares decimals, and an unset value reads 0.
    /// </summary>
    public decimal InvNegativo { get; set; }

    public decimal InvPordebajo { get; set; }

    public decimal InvVentassi { get; set; }

    public decimal InvVentasno { get; set; }

    public decimal InvDiasgracia { get; set; }

    public decimal InvAlmacen { get; set; }

    public string? InvAlmacen1 { get; set; }

    public string? InvAlmacen2 { get; set; }

    public string? InvAlmacen3 { get; set; }

    public string? InvAlmacen4 { get; set; }

    public string? InvAlmacen5 { get; set; }

    public string? InvAlmacen6 { get; set; }

    public string? InvAlmacen7 { get; set; }

    public string? InvAlmacen8 { get; set; }

    public string? InvAlmacen9 { get; set; }

    public decimal CxcRingresosi { get; set; }

    public decimal InvPedidosi { get; set; }

    public decimal InvCotizacioni { get; set; }

    public decimal InvFacturasi { get; set; }

    /// <summary>
    /// Nullable short and int options keep null apart from 0, so a reader must decide what an unset
    /// value means instead of relying on a default.
    /// </summary>
    public short? InvAlm { get; set; }

    public int? SisDias { get; set; }

    public short? CiaReportes { get; set; }

    public string? SisNota7 { get; set; }

    public string? SisNota8 { get; set; }

    public string? InvTipcompgdcxc { get; set; }

    /// <summary>
    /// Uses the same null! pattern as CiaCodigo: non-nullable in type, yet null until set.
    /// </summary>
    public string DevTiponc { get; set; } = null!;

    /// <summary>
    /// A nullable char holds a single character or null. Comparing it with a character literal
    /// yields false when it is null.
    /// </summary>
    public char? InvAlmventaexpress { get; set; }

    public char? InvPrecioventaexpress { get; set; }

    public short? InvUsapesoelectronico { get; set; }

    public string? InvIdentpesoe { get; set; }

    public short? InvLonglibpesoe { get; set; }

    public short? InvLongcodpeso { get; set; }

    public short? InvLongdecpeso { get; set; }

    public short? InvEliminaultcero { get; set; }

    public short? SisManejoturnos { get; set; }

    public short? SisAutorizaingresos { get; set; }

    public short? InvSegofertas { get; set; }

    public string? InvTipoSalidaAutomatica { get; set; }

    public char? InvPreciofact { get; set; }

    public string? TipoDocCk { get; set; }

    public short? InvFormatoimpmat { get; set; }

    public decimal? InvPorbenmaxpre { get; set; }

    public short CxcMuestrackfEstcl { get; set; }

    public short InvVerPrecioconitbis { get; set; }

    public short InvConfirmarcompra { get; set; }

    public short SisCambioautofechacaja { get; set; }

    public string? InvTipoEntxproduccion { get; set; }

    public string? InvTipoSalxproduccion { get; set; }

    public string? InvTipoEntxprodmat { get; set; }

    public string? InvTipoSalxprodmat { get; set; }

    public string? InvReferenciaprodmat { get; set; }

    public short InvCuadftcontado { get; set; }

    public short InvCuadftredito { get; set; }

    public short InvCuaddevoluciones { get; set; }

    public short InvCuadckdevueltos { get; set; }

    public short InvCuadringresos { get; set; }

    public short InvCuadranticipos { get; set; }

    public short InvCuadrotroscobros { get; set; }

    public short InvCuadcobfuturos { get; set; }

    public short InvCuadndebitos { get; set; }

    public short InvCuadncreditos { get; set; }

    public short InvCuadegresos { get; set; }

    public string? InvRptfactCredito { get; set; }

    public string? UrlApacheServer { get; set; }

    public string? DirPhpFile { get; set; }

    public short SisUsarpropietario { get; set; }

    /// <summary>
    /// bool? is three-state, with null, false and true all distinct. A test like == true treats
    /// null the same as false, while != false treats it like true.
    /// </summary>
    public bool? InvTipodevOblig { get; set; }

    public string? SetReferenciare { get; set; }

    public string? ProdImpuestoplaca { get; set; }

    public short CxcAplicarCkf { get; set; }

    public short? CxcFormatoAdelantos { get; set; }

    public short? CxcFormatoNc { get; set; }

    public short? CxcFormatoNd { get; set; }

    public short? CxcFormatoOtros { get; set; }

    public short? CxcFormatoRecibo { get; set; }

    public short InvCambiaprecioped { get; set; }

    public short InvUsabonosdevcont { get; set; }

    public short? InvUsarsecvtacredito { get; set; }

    public short? InvCambiapreciofac { get; set; }

    public short InvCursorFacturacion { get; set; }

    public short InvTipoVenta { get; set; }

    public short CiaTituloReporte { get; set; }

    public short CxcRiCajaBanco { get; set; }

    public short SisOptAnular { get; set; }

    public short CuadPresentainfocierre { get; set; }

    public decimal InvPorcientoApartado { get; set; }

    public short InvGenantcxpdevcompras { get; set; }

    public short? CompActualizarCospromed { get; set; }

    public short CxpAplicarAntAuto { get; set; }

    public bool CxpImpgastoscomp { get; set; }

    public string CxcTiponcNorma0205 { get; set; } = null!;

    public bool InvUsaformatolaserlabels { get; set; }

    public short? InvQuitarcerosinicialespeso { get; set; }

    public short ViaRecargaDefecto { get; set; }

    public bool InvControlaperturaturnosusuarios { get; set; }

    public decimal CxcDescpropag { get; set; }

    public decimal CxcPordescppa { get; set; }

    public decimal CxcDiapdesv { get; set; }

    public decimal CxcPordescsitb { get; set; }

    public bool FacImprimirlabel { get; set; }

    public bool? ComUsarpreliquidacion { get; set; }

    public bool SetExcluirPagaresesFactura { get; set; }

    public bool? ComModcantordenrecep { get; set; }

    public bool SetBloquearTipfactura { get; set; }

    public bool? UsarAlmacenFacturaBonificacion { get; set; }

    /// <summary>
    /// DateOnly is a value type, so an unset instance holds DateOnly's minimum value rather than
    /// null, and this property cannot express an absent date.
    /// </summary>
    public DateOnly DgiiFechancf062018 { get; set; }

    public bool? FacExoneraitbisregesp { get; set; }

    public bool? CompraRestartrosusimportacion { get; set; }

    /// <summary>
    /// Object reference to the owning SisCompania, also initialized with null!. It is null until
    /// assigned, and assigning it does not change CiaCodigo in this class.
    /// </summary>
    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
