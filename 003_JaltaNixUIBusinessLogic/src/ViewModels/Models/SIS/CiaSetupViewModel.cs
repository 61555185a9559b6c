/*
 * Holds a flat record of configuration values as observable properties so a UI can bind to and
 * edit them. The CommunityToolkit source generator turns each field marked [ObservableProperty]
 * into a public property named with its first letter capitalized, so ciaCodigo becomes CiaCodigo.
 * The generated setter raises PropertyChanging and PropertyChanged only when the new value differs
 * under EqualityComparer<T>.Default. The class must stay partial for the generator to add those
 * properties, and it performs no validation or loading itself.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class CiaSetupViewModel : ObservableObject
{
    /// <summary>
    /// The fields are public, so code that assigns a field directly, rather than through its
    /// generated property, changes the value without raising any change notification.
    /// </summary>
    [ObservableProperty]
    public string ciaCodigo;

    /// <summary>
    /// Non-nullable decimal fields have no initializer and start at 0, so an unset value reads the
    /// same as an explicit zero.
    /// </summary>
    [ObservableProperty]
    public decimal invNegativo;

    [ObservableProperty]
    public decimal invPordebajo;

    [ObservableProperty]
    public decimal invVentassi;

    [ObservableProperty]
    public decimal invVentasno;

    /// <summary>
    /// String fields have no initializer and start as null, so consumers see null until a value is
    /// assigned.
    /// </summary>
    [ObservableProperty]
    public string sisNota1;

    [ObservableProperty]
    public string sisNota2;

    [ObservableProperty]
    public string sisNota3;

    [ObservableProperty]
    public string sisNota4;

    [ObservableProperty]
    public string sisNota5;

    [ObservableProperty]
    public string sisNota6;

    [ObservableProperty]
    public decimal invDiasgracia;

    [ObservableProperty]
    public decimal invAlmacen;

    [ObservableProperty]
    public string invAlmacen1;

    [ObservableProperty]
    public string invAlmacen2;

    [ObservableProperty]
    public string invAlmacen3;

    [ObservableProperty]
    public string invAlmacen4;

    [ObservableProperty]
    public string invAlmacen5;

    [ObservableProperty]
    public string invAlmacen6;

    [ObservableProperty]
    public string invAlmacen7;

    [ObservableProperty]
    public string invAlmacen8;

    [ObservableProperty]
    public string invAlmacen9;

    [ObservableProperty]
    public decimal cxcRingresosi;

    [ObservableProperty]
    public decimal invPedidosi;

    [ObservableProperty]
    public decimal invCotizacioni;

    [ObservableProperty]
    public decimal invFacturasi;

    /// <summary>
    /// Nullable numeric fields such as this one can hold null, which keeps a missing value distinct
    /// from 0, unlike the non-nullable decimals above.
    /// </summary>
    [ObservableProperty]
    public short? invAlm;

    [ObservableProperty]
    public int? sisDias;

    [ObservableProperty]
    public short? ciaReportes;

    [ObservableProperty]
    public string sisNota7;

    [ObservableProperty]
    public string sisNota8;

    [ObservableProperty]
    public string devTiponc;

    /// <summary>
    /// A char? holds one character or null, and assigning the same character again raises no event
    /// because the setter finds the values equal.
    /// </summary>
    [ObservableProperty]
    public char? invAlmventaexpress;

    [ObservableProperty]
    public char? invPrecioventaexpress;

    [ObservableProperty]
    public short? invUsapesoelectronico;

    [ObservableProperty]
    public string invIdentpesoe;

    [ObservableProperty]
    public short? invLonglibpesoe;

    [ObservableProperty]
    public short? invLongcodpeso;

    [ObservableProperty]
    public short? invLongdecpeso;

    [ObservableProperty]
    public short? invEliminaultcero;

    [ObservableProperty]
    public short? sisManejoturnos;

    [ObservableProperty]
    public short? sisAutorizaingresos;

    [ObservableProperty]
    public short? invSegofertas;

    [ObservableProperty]
    public string invTipoSalidaAutomatica;

    [ObservableProperty]
    public char? invPreciofact;

    [ObservableProperty]
    public string tipoDocCk;

    [ObservableProperty]
    public short? invFormatoimpmat;

    [ObservableProperty]
    public decimal? invPorbenmaxpre;

    /// <summary>
    /// From here several short fields are non-nullable and default to 0, so unlike the earlier
    /// short? fields they cannot represent an absent value.
    /// </summary>
    [ObservableProperty]
    public short cxcMuestrackfEstcl;

    [ObservableProperty]
    public short invVerPrecioconitbis;

    [ObservableProperty]
    public short invConfirmarcompra;

    [ObservableProperty]
    public short sisCambioautofechacaja;

    [ObservableProperty]
    public short invCuadftcontado;

    [ObservableProperty]
    public short invCuadftredito;

    [ObservableProperty]
    public short invCuaddevoluciones;

    [ObservableProperty]
    public short invCuadckdevueltos;

    [ObservableProperty]
    public short invCuadringresos;

    [ObservableProperty]
    public short invCuadranticipos;

    [ObservableProperty]
    public short invCuadrotroscobros;

    [ObservableProperty]
    public short invCuadcobfuturos;

    [ObservableProperty]
    public short invCuadndebitos;

    [ObservableProperty]
    public short invCuadncreditos;

    [ObservableProperty]
    public short invCuadegresos;

    [ObservableProperty]
    public short sisUsarpropietario;

    /// <summary>
    /// A bool? has three states, and null is kept apart from false, so a consumer reading it must
    /// decide what null means.
    /// </summary>
    [ObservableProperty]
    public bool? invTipodevOblig;

    [ObservableProperty]
    public short cxcAplicarCkf;

    [ObservableProperty]
    public short? cxcFormatoAdelantos;

    [ObservableProperty]
    public short? cxcFormatoNc;

    [ObservableProperty]
    public short? cxcFormatoNd;

    [ObservableProperty]
    public short? cxcFormatoOtros;

    [ObservableProperty]
    public short? cxcFormatoRecibo;

    [ObservableProperty]
    public short invCambiaprecioped;

    [ObservableProperty]
    public string invTipcompgdcxc;

    [ObservableProperty]
    public short invUsabonosdevcont;

    [ObservableProperty]
    public short? invUsarsecvtacredito;

    [ObservableProperty]
    public short? invCambiapreciofac;

    [ObservableProperty]
    public short invCursorFacturacion;

    [ObservableProperty]
    public short invTipoVenta;

    [ObservableProperty]
    public string invTipoEntxproduccion;

    [ObservableProperty]
    public string invTipoSalxproduccion;

    [ObservableProperty]
    public short ciaTituloReporte;

    [ObservableProperty]
    public short cxcRiCajaBanco;

    [ObservableProperty]
    public string invTipoEntxprodmat;

    [ObservableProperty]
    public string invTipoSalxprodmat;

    [ObservableProperty]
    public string invReferenciaprodmat;

    [ObservableProperty]
    public string invRptfactCredito;

    [ObservableProperty]
    public short sisOptAnular;

    [ObservableProperty]
    public short cuadPresentainfocierre;

    [ObservableProperty]
    public decimal invPorcientoApartado;

    /// <summary>
    /// These two strings start as null like the others, and the class does not check their contents
    /// or format.
    /// </summary>
    [ObservableProperty]
    public string urlApacheServer;

    [ObservableProperty]
    public string dirPhpFile;

    [ObservableProperty]
    public short invGenantcxpdevcompras;

    [ObservableProperty]
    public short? compActualizarCospromed;

    [ObservableProperty]
    public short cxpAplicarAntAuto;

    [ObservableProperty]
    public string setReferenciare;

    /// <summary>
    /// Non-nullable bool fields start as false, so false is both the default and an explicit
    /// choice.
    /// </summary>
    [ObservableProperty]
    public bool cxpImpgastoscomp;

    [ObservableProperty]
    public bool invUsaformatolaserlabels;

    [ObservableProperty]
    public short? invQuitarcerosinicialespeso;

    [ObservableProperty]
    public decimal cxcDescpropag;

    [ObservableProperty]
    public decimal cxcPordescppa;

    [ObservableProperty]
    public decimal cxcDiapdesv;

    [ObservableProperty]
    public decimal cxcPordescsitb;

    [ObservableProperty]
    public string prodImpuestoplaca;

    [ObservableProperty]
    public short viaRecargaDefecto;

    [ObservableProperty]
    public bool invControlaperturaturnosusuarios;

    [ObservableProperty]
    public bool facImprimirlabel;

    [ObservableProperty]
    public bool? comUsarpreliquidacion;

    [ObservableProperty]
    public bool setExcluirPagaresesFactura;

    [ObservableProperty]
    public bool? comModcantordenrecep;

    [ObservableProperty]
    public bool setBloquearTipfactura;

    [ObservableProperty]
    public bool? usarAlmacenFacturaBonificacion;

    [ObservableProperty]
    public string cxcTiponcNorma0205;

    /// <summary>
    /// DateOnly is a value type, so without an assignment this field holds DateOnly.MinValue rather
    /// than null. The generated property raises notification only when a different date is set.
    /// </summary>
    [ObservableProperty]
    public DateOnly dgiiFechancf062018;

    [ObservableProperty]
    public bool? facExoneraitbisregesp;

    /// <summary>
    /// For each field the generator also declares partial methods such as
    /// OnCompraRestartrosusimportacionChanging and OnCompraRestartrosusimportacionChanged. Another
    /// part of this partial class can implement them to react to a change, and when they are left
    /// unimplemented the calls are dropped.
    /// </summary>
    [ObservableProperty]
    public bool? compraRestartrosusimportacion;

}
