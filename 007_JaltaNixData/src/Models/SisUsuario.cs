/*
 * Holds one row per decimal UsuaItem. SisMovCium, SisMovSis, SisMovPrg, SisUsuAlmacen and
 * SisUsuCentro store UsuaItem as decimal too, SisUsuCaja as decimal? and SisUsuariosActivo as
 * short, so matching the last two needs a null check or a conversion. Most scalar fields are flags
 * in four types: char, short, bool and bool?. Each collection starts as an empty List, so related
 * rows can be added without a null check.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SisUsuario
{
    public decimal UsuaItem { get; set; }

    public string? General { get; set; }

    public decimal UsuaTipo { get; set; }

    /// <summary>
    /// UsuaStatus and UsuaAutoriza are char flags that default to '\0' on a new instance.
    /// </summary>
    public char UsuaStatus { get; set; }

    public decimal UsuaAutpor { get; set; }

    public char UsuaAutoriza { get; set; }

    /// <summary>
    /// Text, not a date, so it must be parsed before any date arithmetic. UltimoAcceso below is the
    /// only DateTime? on this class.
    /// </summary>
    public string? UsuaFecha { get; set; }

    /// <summary>
    /// int? here, while SisUsuAlmacen.AlmaCodigo is string?.
    /// </summary>
    public int? AlmaCodigo { get; set; }

    public string? UsuaCajero { get; set; }

    public string? VendCodigo { get; set; }

    public string? UsuCaja { get; set; }

    public int? UsuaUso { get; set; }

    public int? UsuaVenta { get; set; }

    public decimal? Descuento { get; set; }

    public string? UsuaLogin { get; set; }

    public string? UsuaClave { get; set; }

    public string? UsuaNombre { get; set; }

    public string? UsuaPerfil { get; set; }

    public string? UsuaDepartamento { get; set; }

    /// <summary>
    /// UsuaPrecio1 to UsuaPrecio4 are separate int? slots, each null when unset. UsuaPrecioPredet
    /// is a nullable char, so its absence is null rather than '\0'.
    /// </summary>
    public int? UsuaPrecio1 { get; set; }

    public int? UsuaPrecio2 { get; set; }

    public int? UsuaPrecio3 { get; set; }

    public int? UsuaPrecio4 { get; set; }

    public char? UsuaPrecioPredet { get; set; }

    /// <summary>
    /// This and the other short flags (ChkCambiaItbis, UsuaCambiarItbis, UsuaPasswordExpira,
    /// UsuaCuentaDeshabilitada, UsuaArchivosAdjuntos, UsuaCambiaprecioPrefactura) are numbers, not
    /// bools. Test them against a stored value.
    /// </summary>
    public short UsuaModifvalgendep { get; set; }

    public short ChkCambiaItbis { get; set; }

    public short UsuaCambiarItbis { get; set; }

    public bool UsuaAplichkfutu { get; set; }

    public bool SetDescProducto { get; set; }

    public bool UsuaModtransCnt { get; set; }

    public bool UsuaCambiarCompania { get; set; }

    public short UsuaPasswordExpira { get; set; }

    /// <summary>
    /// Non-nullable int, so an unset value reads as 0 and cannot be told apart from a stored 0.
    /// </summary>
    public int UsuaDiasExpiracionPwd { get; set; }

    public short UsuaCuentaDeshabilitada { get; set; }

    public string? UsuaTerminalCambioClave { get; set; }

    public bool UsuaCambiarClave { get; set; }

    public short UsuaArchivosAdjuntos { get; set; }

    public bool UsuaPrecioDebajoCosto { get; set; }

    public bool UsuaBorraritemFacturacion { get; set; }

    public bool CambiarTipoPedido { get; set; }

    public bool UsuaCambiarFechaRecibos { get; set; }

    public bool UsuaModificarMargenProducto { get; set; }

    public bool UsuaCambiaLimiteCredito { get; set; }

    public bool NoF2Factnormal { get; set; }

    public bool ActivarTransContablesNulas { get; set; }

    public DateTime? UltimoAcceso { get; set; }

    public bool UsuaCambiarFechaEgresos { get; set; }

    public bool UsuaComisionFija { get; set; }

    public short UsuaCambiaprecioPrefactura { get; set; }

    public bool SetMostrarTransaccionesPendientes { get; set; }

    public bool SetMostrarFactrecurrenteCxp { get; set; }

    public bool? SetMostrarTransNocnt { get; set; }

    public int IdUbicacion { get; set; }

    public bool UsuaNoverCostoSolproduccion { get; set; }

    public bool? UsuaControlesMaestroProducto { get; set; }

    public bool BloquearEnvioDomicilio { get; set; }

    public bool DigitarViajesTicket { get; set; }

    /// <summary>
    /// bool? fields such as this one, UsuarioWms and AccesoErp treat null as a third state.
    /// Conditions need ?? or HasValue to give it a meaning.
    /// </summary>
    public bool? CambiarDiascreditoFt { get; set; }

    public bool? UsuarioWms { get; set; }

    public string? BluetoothAddress { get; set; }

    public bool? AccesoErp { get; set; }

    public bool? AccesoPlantillaFacturacion { get; set; }

    public bool? UsuaAutorizacopagoemp { get; set; }

    public bool? UsuaAutmargenpedidoCxc { get; set; }

    public bool PermitirAutorizarCuadraturno { get; set; }

    public string? UltimaVersionUsada { get; set; }

    public bool UsuaSetupMaestroProducto { get; set; }

    public virtual ICollection<Auditorium> Auditoria { get; set; } = new List<Auditorium>();

    /// <summary>
    /// Cntbancocentros also appears on SisCompania.
    /// </summary>
    public virtual ICollection<Cntbancocentro> Cntbancocentros { get; set; } = new List<Cntbancocentro>();

    public virtual ICollection<PermisosUsuario> PermisosUsuarios { get; set; } = new List<PermisosUsuario>();

    /// <summary>
    /// These three collections match the SisUsuAlmacens, SisUsuCajas and SisUsuCentros collections
    /// on SisCompania. Each of their rows points back here through UsuaItemNavigation.
    /// </summary>
    public virtual ICollection<SisUsuAlmacen> SisUsuAlmacens { get; set; } = new List<SisUsuAlmacen>();

    public virtual ICollection<SisUsuCaja> SisUsuCajas { get; set; } = new List<SisUsuCaja>();

    public virtual ICollection<SisUsuCentro> SisUsuCentros { get; set; } = new List<SisUsuCentro>();
}
