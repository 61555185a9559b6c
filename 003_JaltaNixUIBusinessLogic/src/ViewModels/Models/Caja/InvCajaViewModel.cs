/*
 * Holds a bindable copy of one caja record's columns, together with its related SisCompania,
 * InvCuadre and PrestamosPago entities from the data model. The CommunityToolkit source generator
 * turns each private field below into a public property whose name is the field name in
 * PascalCase. Each generated setter raises PropertyChanging and PropertyChanged only when the new
 * value differs from the stored one. The class has no logic of its own: views and other code fill
 * it and read it through those generated properties. It must stay partial so the generated half
 * compiles into the same class.
 */
using JaltaNix.Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Caja;

public partial class InvCajaViewModel : ObservableObject
{
    #region Properties
    /// <summary>
    /// Callers and bindings must use the generated property CiaCodigo, not this field. Writing the
    /// field directly skips the change notifications. Reference fields such as this one stay null
    /// until they are assigned.
    /// </summary>
    [ObservableProperty]
    private string ciaCodigo;
    [ObservableProperty]
    private string cajaCod;
    [ObservableProperty]
    private string cajaNom;
    [ObservableProperty]
    private DateOnly? cajaFecha;
    [ObservableProperty]
    private char cajaAct;
    [ObservableProperty]
    private string impresora;
    [ObservableProperty]
    private short cajaSetcajon;
    [ObservableProperty]
    private short cajaImprimefcr;
    [ObservableProperty]
    private short cajaImprimefco;
    [ObservableProperty]
    private short cajaFormapago;
    [ObservableProperty]
    private short cajaCopiasfcr;
    [ObservableProperty]
    private short cajaCopiasfco;
    [ObservableProperty]
    private short cajaConfncf;
    [ObservableProperty]
    private string cajaCodusancf;
    [ObservableProperty]
    private short cajaImprimencf;
    [ObservableProperty]
    private short cajaTiponcfdefault;
    [ObservableProperty]
    private short cajaConfnotapie;
    [ObservableProperty]
    private string cajaCodusanota;
    [ObservableProperty]
    private short cajaConfsecft;
    [ObservableProperty]
    private string cajaCodusasec;
    [ObservableProperty]
    private short cajaConfimpresion;
    [ObservableProperty]
    private decimal? cajaMaxventaespera;
    [ObservableProperty]
    private string cajaAlmacen;
    [ObservableProperty]
    private short? cajaTipoprinter;
    [ObservableProperty]
    private short? cajaFiscal;
    [ObservableProperty]
    private char? invPrecioventaexpress;
    [ObservableProperty]
    private string cajaClientecontado;
    [ObservableProperty]
    private string numcen;
    [ObservableProperty]
    private short cajaUsadoslineas;
    [ObservableProperty]
    private string cajaFormatoimp;
    [ObservableProperty]
    private short cajaUsapartado;
    [ObservableProperty]
    private short cajaColshojarollo;
    [ObservableProperty]
    private string cuecue;
    [ObservableProperty]
    private short cajaCajonConexion;
    [ObservableProperty]
    private short cajaPuertoserie;
    [ObservableProperty]
    private int codigo;
    [ObservableProperty]
    private short cajaImporteNeto;
    [ObservableProperty]
    private short cajaFormatoTirilla;
    [ObservableProperty]
    private short cajaPuertofiscal;
    [ObservableProperty]
    private short cajaBalanzaelectronica;
    [ObservableProperty]
    private short? cajaLogofiscal;
    [ObservableProperty]
    private short cajaPorcientosi;
    [ObservableProperty]
    private int cajaMarcaimpresora;
    [ObservableProperty]
    private string cajaIp;
    [ObservableProperty]
    private string ip;
    [ObservableProperty]
    private string formatoFacturaCr;
    [ObservableProperty]
    private string formatoFacturaCo;
    [ObservableProperty]
    private string impresoraFacturaCr;
    [ObservableProperty]
    private string impresoraFacturaCo;
    [ObservableProperty]
    private bool cajaPosConectado;
    [ObservableProperty]
    private bool cajaImprimirVoucherPos;
    [ObservableProperty]
    private string cajaFormatoVoucher;
    [ObservableProperty]
    private int? cajaSeccuadreexpress;
    [ObservableProperty]
    private bool cajaPosConectadoAzul;
    [ObservableProperty]
    private short cajaCopiasVoucher;
    [ObservableProperty]
    private bool cajaPagoEfectivo;
    [ObservableProperty]
    private bool cajaPagoTarjeta;
    [ObservableProperty]
    private bool cajaPagoCheque;
    [ObservableProperty]
    private bool cajaPagoDocumentos;
    [ObservableProperty]
    private bool cajaPagoBono;
    [ObservableProperty]
    private bool cajaPosConectadoVisanet;
    [ObservableProperty]
    private short? cajaUsardevDevBono;
    [ObservableProperty]
    private bool? cajaAplicacobertura;
    [ObservableProperty]
    private short tipoVentasPermitidos;
    [ObservableProperty]
    private string cajaCuentafaltantesobrante;
    [ObservableProperty]
    private int? cajaVelocidadpuerto;
    [ObservableProperty]
    private int? cajaNumerocajonif;
    [ObservableProperty]
    private bool? cajaNousarporley;
    [ObservableProperty]
    private int? azulApiversion;
    [ObservableProperty]
    private string azulIncoming;
    [ObservableProperty]
    private string azulOutgoing;
    [ObservableProperty]
    private ICollection<InvCuadre> invCuadres = new List<InvCuadre>();
    [ObservableProperty]
    private SisCompania ciaCodigoNavigation;
    [ObservableProperty]
    private ICollection<PrestamosPago> prestamosPagos = new List<PrestamosPago>();
    #endregion
}
