/*
 * Holds one row of general settings as plain auto-properties, with no validation and no defaults
 * beyond each member's type. Most members are on/off switches typed as bool, but many are short,
 * int, char or decimal and can hold more than two values. The nullable members add a third, unset
 * state. The only navigation, CiaCodigoNavigation, sits beside the CiaCodigo string and refers to
 * a SisCompania. The class is partial, so another declaration can add members.
 */
using System;

namespace JaltaNix.Data.Models;

public partial class InvSetgeneral
{
    /// <summary>
    /// CiaCodigo and CiaCodigoNavigation have separate setters, and nothing in this class keeps
    /// them in agreement.
    /// </summary>
    public string? CiaCodigo { get; set; }

    /// <summary>
    /// Char settings such as this one start as '\0' on a new instance, so a fresh object holds no
    /// letter value until loaded or assigned.
    /// </summary>
    public char SetFecha { get; set; }

    public char SetPedido { get; set; }

    /// <summary>
    /// Decimal settings accept any value, including negatives and fractions. For example, SetCopias
    /// could hold 2.5, because nothing restricts it to a whole number.
    /// </summary>
    public decimal SetPagos { get; set; }

    public char SetVencaj { get; set; }

    public decimal SetCopias { get; set; }

    public char SetCaja { get; set; }

    public decimal SetVendef { get; set; }

    public decimal SetForimp { get; set; }

    public decimal SetPagina { get; set; }

    public char SetPregim { get; set; }

    public decimal SetTasa { get; set; }

    public decimal SetMora { get; set; }

    /// <summary>
    /// These four decimals are independent properties, and nothing here relates the b and n pairs
    /// to each other.
    /// </summary>
    public decimal Ben1b { get; set; }

    public decimal Ben1n { get; set; }

    public decimal Ben2b { get; set; }

    public decimal Ben2n { get; set; }

    public string? SetSlogan { get; set; }

    /// <summary>
    /// The nullable shorts and ints here read null when unset, which is distinct from 0.
    /// </summary>
    public short? SetF1supl { get; set; }

    public string? SetFondoexpress { get; set; }

    public int? SetDias { get; set; }

    public string? SetCarruselpv { get; set; }

    public string? SetEntradaDifrecepcion { get; set; }

    public string? SetTiporiPtoventa { get; set; }

    public string? SetAlmexistenciaIni { get; set; }

    public string? SetAttachmentPath { get; set; }

    public string? SetTipSalidaConteoFisico { get; set; }

    public string? SetTipEntradaConteoFisico { get; set; }

    public short? Printermay { get; set; }

    public string? Generalx { get; set; }

    public string? SetRutaimagenClasificacion { get; set; }

    public string? SetRutaimagenProductos { get; set; }

    public string? SetCuentaCajaDeposito { get; set; }

    /// <summary>
    /// This is a DateOnly?, so it carries no time of day, and null means no date.
    /// </summary>
    public DateOnly? Feccxp { get; set; }

    public decimal? SetAn { get; set; }

    public short? SetNcf { get; set; }

    public short? SetModvtapag { get; set; }

    public short? SetModcompag { get; set; }

    public short? SetCxcgeneral { get; set; }

    /// <summary>
    /// This is the first nullable bool. For settings typed bool?, null, false and true are three
    /// separate values, so code must pick how null behaves.
    /// </summary>
    public bool? SetAutbonotarpref { get; set; }

    public bool? SetActivarOferta { get; set; }

    public short? SetMargenBeneficio { get; set; }

    public char? CantSindecimales { get; set; }

    public bool? SetEstadopedidos { get; set; }

    /// <summary>
    /// Non-nullable shorts like this one read 0 on a new instance, and they can hold any value in
    /// the short range, not only 0 and 1.
    /// </summary>
    public short SetSecuenciatrans { get; set; }

    public bool? AutorizarTransferencias { get; set; }

    public bool? ReservarApartado { get; set; }

    public short SetValidavendpvexpress { get; set; }

    public short SetFechaDevolucion { get; set; }

    /// <summary>
    /// DescFactProddesc lacks the Set prefix, yet it is stored and read exactly like the Set
    /// members. Other members without the prefix appear further down.
    /// </summary>
    public bool DescFactProddesc { get; set; }

    public bool ReservarSoltransf { get; set; }

    public short SetExistencia { get; set; }

    public short SetCosproditbis { get; set; }

    public bool SetReferenciaClientepref { get; set; }

    public bool SetDescProducto { get; set; }

    public short SetBuscarProdexpress { get; set; }

    public short SetBuscarProdexpresspor { get; set; }

    public bool SetEstadosOrdenescomp { get; set; }

    public string? SetProdBonosEmpresariales { get; set; }

    public bool SetCambiosApartados { get; set; }

    public bool SetAbonoFactcredito { get; set; }

    public bool SetCambiarcostoprod { get; set; }

    public short SetControlExistencia { get; set; }

    public bool SetImprimirnotapedFact { get; set; }

    public bool SetCxcdescProntopag { get; set; }

    public short SetOrdenArtifact { get; set; }

    public bool SetUsarcodbarraprod { get; set; }

    public bool SetAutorizargiftcard { get; set; }

    public short SetUsoTeclaf9 { get; set; }

    public int SetTipoTarjetasolidaridad { get; set; }

    public bool SetFacturarsincliente { get; set; }

    public bool SetDepositocierrecaja { get; set; }

    public bool SetFechaservidor { get; set; }

    public bool SetNovistapreviafact { get; set; }

    public bool SetNolimpiarcantidad { get; set; }

    public bool SetNoautorizarfacturasant { get; set; }

    public bool SetPedirclaveConfiguraciones { get; set; }

    /// <summary>
    /// Nullable and non-nullable bools are mixed through this block, so check each member's type
    /// before writing a null test.
    /// </summary>
    public bool? SetRecargoProductos { get; set; }

    public bool? SetImprimenomciarollo { get; set; }

    public bool SetNovistapreviarecibos { get; set; }

    public bool SetNotascreditoSaldofavor { get; set; }

    public bool? SetRecibosingresosSaldofavor { get; set; }

    public bool SetAsteriscoConsultaprod { get; set; }

    public bool SetMostrarUltprecios { get; set; }

    public bool SetMostrarUltfacturas { get; set; }

    public bool SetAsteriscoConsultaclientes { get; set; }

    public bool SetAgregarDetalleConsultaprod { get; set; }

    public bool SetAgregarDetalleConenter { get; set; }

    public short SetFoconuevocliente { get; set; }

    public bool SetUsarNcfclientePventa { get; set; }

    public bool SetGuardarUltconsprod { get; set; }

    public string? SetRutaimagenEmpleados { get; set; }

    /// <summary>
    /// This percentage is a decimal with no range check, so 5 and 0.05 are both accepted as
    /// different values.
    /// </summary>
    public decimal SetPorcAumentoFactTarj { get; set; }

    public bool? SetClienteCedulaObligatoria { get; set; }

    public bool? SetClienteCedulaUnica { get; set; }

    public bool? SetSeleccionarProducto { get; set; }

    public bool SetNoactpreciosCompras { get; set; }

    public bool SetCantidadFact1 { get; set; }

    public bool SetMostrarLiquidPreciofact { get; set; }

    public bool SetValidaCantCharCedRnc { get; set; }

    public bool SetValidaPropietario { get; set; }

    public bool SetValidaDirecciones { get; set; }

    public bool SetValidaBorrarCliente { get; set; }

    public bool SetEscLimpiarFact { get; set; }

    public bool SetLiquidarPreciosCompra { get; set; }

    public bool SetMostrarUltcostosycompras { get; set; }

    public bool SetCambiarunidadCompra { get; set; }

    public bool SetFactValidarutadia { get; set; }

    public bool? SetRecibosFacturasDescuento { get; set; }

    public bool SetNoNotaRecibosingresos { get; set; }

    public bool SetSumaritemsPtoventa { get; set; }

    public bool SetUsarUnidadesPuntoventa { get; set; }

    public bool SetImprimirKit { get; set; }

    public bool SetValidarMontoCompra { get; set; }

    public bool SetPreciosOtrasUnidades { get; set; }

    public bool SetControlaperturaturnoscajero { get; set; }

    public bool SetNocambiarCostocif { get; set; }

    public bool SetNocargarFpago { get; set; }

    public bool SetValidaFactPendientes { get; set; }

    /// <summary>
    /// BuscarRnccedDgii is another member without the Set prefix, handled the same as its
    /// neighbours.
    /// </summary>
    public bool BuscarRnccedDgii { get; set; }

    public bool SetValidaGrupoCuentas { get; set; }

    public bool SetNoUsarteclaMas { get; set; }

    public bool SetBorrarProdBonificacion { get; set; }

    /// <summary>
    /// The day count and the SetControlarFechaCuadre switch below are separate members. A non-zero
    /// count can coexist with the switch being false.
    /// </summary>
    public short SetDiasControlFechaCuadre { get; set; }

    public bool SetControlarFechaCuadre { get; set; }

    public bool SetDepositosConsolidados { get; set; }

    public bool SetNoPorcientoFactSincnt { get; set; }

    public bool SetUsarUndConteofisico { get; set; }

    public bool SetControlarProdKitcombo { get; set; }

    public bool SetNoentregasinNumero { get; set; }

    public bool SetSolentregaObligatoria { get; set; }

    public short SetCostoFormularProduccion { get; set; }

    public bool NoReimprimirBoletas { get; set; }

    public bool SetPedirVendPtoventa { get; set; }

    public bool SetImagenFactnormal { get; set; }

    public bool SetSoloDevolCompletas { get; set; }

    public bool SetAvisarAnticiposPend { get; set; }

    public bool SetAutorizarBonosDev { get; set; }

    public bool SetUsarBonoempresarial { get; set; }

    public bool SetClasificarCuadres { get; set; }

    public bool SetBloquearConsumidorFinal { get; set; }

    public bool SetAbrircajCredito { get; set; }

    public bool SetAutorizaRegespecial { get; set; }

    public bool SetPedirNombreFactEspera { get; set; }

    public bool SetNovistapreviadev { get; set; }

    public bool SetNofiltrarFactEspera { get; set; }

    public bool SetActSuplidorProducto { get; set; }

    public bool SetDesactivarProdexistencia { get; set; }

    public bool SetValcantidadFraccion { get; set; }

    public bool SetRetenerItbisCompras { get; set; }

    public bool SetRecalcularBalance { get; set; }

    public bool SetUsaFecharimobiles { get; set; }

    public bool SetGuardarComprobanteRecibo { get; set; }

    /// <summary>
    /// VtasHasta is a nullable decimal, so an unset limit reads null rather than 0.
    /// </summary>
    public decimal? VtasHasta { get; set; }

    public bool SetCombusaCompania { get; set; }

    public bool SetPedirmotivoCancelventa { get; set; }

    public bool SetPermitirModpreciodev { get; set; }

    public bool SetImpcopiari { get; set; }

    public short SetTiponcfCotizacion { get; set; }

    public bool SetNoModificarMontoCkfut { get; set; }

    public bool SetControlarPrecioBonificacion { get; set; }

    public bool SetSumconduceMercancia { get; set; }

    public bool SetRegistrarCierreInventario { get; set; }

    public bool SetNocostoceroReginventario { get; set; }

    public bool SetNoSumarIntereses { get; set; }

    public bool SetNoimprimirNcCxc { get; set; }

    public bool SetPedirClaveConsultarFact { get; set; }

    /// <summary>
    /// This setting is an int rather than a short, so it allows larger counts than the short day
    /// settings nearby.
    /// </summary>
    public int SetAutorizaDiasreimprimir { get; set; }

    public bool SetManejoDespachoTransferencias { get; set; }

    public bool SetTecnicosFacservicios { get; set; }

    public short SetTipoCompraDefecto { get; set; }

    public bool SetBlockTipoCompra { get; set; }

    public bool SetValidfactUnicaingreso { get; set; }

    public bool SetCxcManejoEstadosEntregadoc { get; set; }

    public bool SetNovalidaFactconduceBulto { get; set; }

    public bool SetAutorizaClienteFacvencida { get; set; }

    public bool SetNorecodificarEntcompCxp { get; set; }

    public bool SetMostrarPrestamosNominaCuadre { get; set; }

    public bool SetValidartotalFacturadoEntregaconduce { get; set; }

    public bool SetMarcfacturasFinescobros { get; set; }

    public short SetPagarePagoComision { get; set; }

    public bool SetOcultarTipitbis { get; set; }

    public bool SetElegirUndPtoventa { get; set; }

    public bool SetMostrarMontodev { get; set; }

    public bool SetDevsolofacturascompanias { get; set; }

    public bool SetNotificarVencimientoProducto { get; set; }

    /// <summary>
    /// The notify days, SetNofacturarProductosVencidos and SetDiasBloqueoVencimiento are
    /// independent, and nothing here orders the two day counts.
    /// </summary>
    public short SetDiasNotificarVencimiento { get; set; }

    public bool SetNofacturarProductosVencidos { get; set; }

    /// <summary>
    /// InvProducto also has a short ProdDiasBloqueoVencimiento. This class does not choose between
    /// the global value and the per-product one.
    /// </summary>
    public short SetDiasBloqueoVencimiento { get; set; }

    /// <summary>
    /// This is a short, not a bool, so it can select among more than two methods.
    /// </summary>
    public short SetMetodoSecuenciaLote { get; set; }

    public bool SetDesmarcarLoteProducto { get; set; }

    public bool SetControlarVencimientoReciente { get; set; }

    public short SetTipimpConducemercancia { get; set; }

    public bool SetFactMultiplesPedidos { get; set; }

    public bool SetCompraOptIncompleta { get; set; }

    public bool SetModcostoTransalmacen { get; set; }

    public bool SetChkIntimacionPagoCxc { get; set; }

    public bool SetMultifactConduce { get; set; }

    public bool SetReservarVentaconsig { get; set; }

    public bool MostrarAvisoReordenMinimo { get; set; }

    public bool SetNofactLotesVencidos { get; set; }

    public bool SetEstadosCotizacion { get; set; }

    public bool SetPermiteConsultaProdFactServicio { get; set; }

    public bool SetPermiteRetenerItbisMas30dias { get; set; }

    public bool SetFacturaConsolidadaPuntoventa { get; set; }

    /// <summary>
    /// This is a nullable int, so an unset count reads null, and code must handle null before using
    /// it as a number of days.
    /// </summary>
    public int? SetCantidadDiasTransaccionesPendientes { get; set; }

    public bool SetMostrarTransaccionesPendientes { get; set; }

    public bool SetValidarNomnumPtoventa { get; set; }

    public bool SetNoaplicarDescventasCredito { get; set; }

    public bool SetImporordenRecepcioncompra { get; set; }

    public bool SetEnvfactDespacho { get; set; }

    public bool SetPreguntaImprimirPtovta { get; set; }

    public bool SetPermitirRepetirnumOrden { get; set; }

    public bool SetFacturacionImportarCoduces { get; set; }

    public bool SetCrearClientesCrm { get; set; }

    /// <summary>
    /// String settings like this one may be null or empty, and nothing here trims or checks them.
    /// </summary>
    public string? SetTiporiMovil { get; set; }

    public bool SetUsar2darefprod { get; set; }

    /// <summary>
    /// CantidadCaracteresPesoelectornico has no Set prefix and is a non-nullable decimal, so an
    /// unset value reads 0.
    /// </summary>
    public decimal CantidadCaracteresPesoelectornico { get; set; }

    public bool SetPedirPinVendPtoventa { get; set; }

    /// <summary>
    /// The navigation is nullable and starts null, so reading the related SisCompania requires a
    /// null check.
    /// </summary>
    public virtual SisCompania? CiaCodigoNavigation { get; set; }
}
