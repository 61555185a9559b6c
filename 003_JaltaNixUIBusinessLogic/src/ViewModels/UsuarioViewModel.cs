/*
 * User record for the view layer, with flat auto-properties that mirror user settings and
 * permission flags as decimals, chars, shorts, bools and nullables. General is the only value that
 * raises change notifications. The class must be partial because the CommunityToolkit source
 * generator adds the General property to it, and it cannot extend a non-partial class.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels
{
    public partial class UsuarioViewModel : ObservableObject
    {
        public decimal UsuaItem { get; set; }
        public decimal UsuaTipo { get; set; }
        /// <summary>
        /// Non-nullable char and numeric properties default to '\0' and 0 when never set, so an
        /// unset value cannot be told apart from a stored zero.
        /// </summary>
        public char UsuaStatus { get; set; }
        public decimal UsuaAutpor { get; set; }
        public char UsuaAutoriza { get; set; }
        /// <summary>
        /// Nullable ints here can tell a missing value apart from zero, unlike the plain numeric
        /// properties.
        /// </summary>
        public int? AlmaCodigo { get; set; }
        /// <summary>
        /// The generator emits a public General property around this field that raises
        /// PropertyChanged only when the value actually changes. Code should set General rather
        /// than the field, or bound views miss the update.
        /// </summary>
        [ObservableProperty]
        private string? general;
        public int? UsuaUso { get; set; }
        public int? UsuaVenta { get; set; }
        public decimal? Descuento { get; set; }
        public string? UsuaLogin { get; set; }
        public string? UsuaClave { get; set; }
        public string? UsuaNombre { get; set; }
        public string? UsuaPerfil { get; set; }
        public string? UsuaDepartamento { get; set; }
        public int? UsuaPrecio1 { get; set; }
        public int? UsuaPrecio2 { get; set; }
        public int? UsuaPrecio3 { get; set; }
        public int? UsuaPrecio4 { get; set; }
        public char? UsuaPrecioPredet { get; set; }
        public short UsuaModifvalgendep { get; set; }
        public short ChkCambiaItbis { get; set; }
        public short UsuaCambiarItbis { get; set; }
        public bool UsuaAplichkfutu { get; set; }
        public bool SetDescProducto { get; set; }
        public bool UsuaModtransCnt { get; set; }
        public bool UsuaCambiarCompania { get; set; }
        public short UsuaPasswordExpira { get; set; }
        public int UsuaDiasExpiracionPwd { get; set; }
        public short UsuaCuentaDeshabilitada { get; set; }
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
        /// <summary>
        /// The null! initializer only silences the nullable warning. UsuaFecha, UsuCaja and
        /// UsuaTerminalCambioClave still start as null, so reading them before assignment returns
        /// null.
        /// </summary>
        public string UsuaFecha { get; set; } = null!;
        public string? UsuaCajero { get; set; }
        public string? VendCodigo { get; set; }
        public string UsuCaja { get; set; } = null!;
        public int IdUbicacion { get; set; }
        public bool UsuaNoverCostoSolproduccion { get; set; }
        public bool? UsuaControlesMaestroProducto { get; set; }
        public bool BloquearEnvioDomicilio { get; set; }
        public bool DigitarViajesTicket { get; set; }
        public bool? CambiarDiascreditoFt { get; set; }
        public bool UsuarioMovil { get; set; }
        public bool? UsuarioWms { get; set; }
        public bool? AccesoErp { get; set; }
        public string UsuaTerminalCambioClave { get; set; } = null!;
        public string? UltimaVersionUsada { get; set; }
        public string? BluetoothAddress { get; set; }
        public bool? AccesoPlantillaFacturacion { get; set; }
        public bool? UsuaAutmargenpedidoCxc { get; set; }
        public bool? UsuaAutorizacopagoemp { get; set; }
        public bool PermitirAutorizarCuadraturno { get; set; }
        public short PrinterModel { get; set; }
        public bool UsuaSetupMaestroProducto { get; set; }
    }
}
