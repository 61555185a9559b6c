/*
 * Holds one header record as a flat set of bindable fields, with a collection of
 * InvMovItemViewModel entries, one CxcVendedoreViewModel and a list of CxcFacturaViewModel
 * attached at the end. The CommunityToolkit.Mvvm source generator turns each private field marked
 * [ObservableProperty] into a public property with its first letter capitalized, so movFecha
 * becomes MovFecha. Each generated setter raises PropertyChanging and PropertyChanged only when
 * the new value differs under EqualityComparer<T>.Default. No field has an initializer, so every
 * value starts at its type's default until a caller sets it.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;

public partial class InvMovHeadViewModel : ObservableObject
{
    /// <summary>
    /// The class is partial so the generator can add the properties in a second part. Other code
    /// should read and write CiaCodigo and the other generated properties: assigning the field
    /// directly skips the change notifications, and any bound view keeps showing the old value.
    /// </summary>
    [ObservableProperty]
    private string ciaCodigo;

    /// <summary>
    /// A char that is never set stays '\0', not a space or a letter, so a test of MovTransaccion
    /// against any letter finds no match until it is assigned.
    /// </summary>
    [ObservableProperty]
    private char movTransaccion;

    [ObservableProperty]
    private string movCodigo;

    /// <summary>
    /// Null here means no date, so a binding shows an empty value rather than DateOnly.MinValue.
    /// </summary>
    [ObservableProperty]
    private DateOnly? movFecha;

    [ObservableProperty]
    private DateOnly? movFechaf;

    [ObservableProperty]
    private string movCliesupl;

    [ObservableProperty]
    private string movCliesupln;

    [ObservableProperty]
    private string movCliesupld;

    [ObservableProperty]
    private string movCliesuplc;

    [ObservableProperty]
    private string movCliesuplt;

    [ObservableProperty]
    private string movPedido;

    [ObservableProperty]
    private string movOrden;

    [ObservableProperty]
    private string movConsignacion;

    [ObservableProperty]
    private string vendCodigo;

    [ObservableProperty]
    private string cajeCodigo;

    /// <summary>
    /// Non-nullable decimals such as this one start at 0, so an unset amount looks the same as a
    /// real zero. The decimal? fields further down keep null for that case.
    /// </summary>
    [ObservableProperty]
    private decimal movBruto;

    [ObservableProperty]
    private decimal movItbis;

    [ObservableProperty]
    private decimal movItbisret;

    [ObservableProperty]
    private decimal movItbisp;

    [ObservableProperty]
    private decimal movDescuento;

    [ObservableProperty]
    private decimal movDescuentop;

    [ObservableProperty]
    private decimal movFlete;

    [ObservableProperty]
    private decimal movMonto;

    [ObservableProperty]
    private decimal movOtros;

    [ObservableProperty]
    private decimal movCondiciones;

    [ObservableProperty]
    private char movCrecon;

    [ObservableProperty]
    private decimal movMoncxp;

    [ObservableProperty]
    private string factCodigo;

    [ObservableProperty]
    private string movNotas1;

    [ObservableProperty]
    private string movNotas2;

    [ObservableProperty]
    private char movStatus;

    [ObservableProperty]
    private string movGrupo;

    [ObservableProperty]
    private string movAlmacen1;

    [ObservableProperty]
    private string movAlmacen2;

    [ObservableProperty]
    private decimal movEfectivo;

    [ObservableProperty]
    private decimal movTarjeta;

    [ObservableProperty]
    private string movTarjetan;

    [ObservableProperty]
    private decimal movBonos;

    [ObservableProperty]
    private decimal movDevolucion;

    [ObservableProperty]
    private string movDevolucionn;

    [ObservableProperty]
    private string movDev1;

    [ObservableProperty]
    private string movDev2;

    [ObservableProperty]
    private string movDev3;

    [ObservableProperty]
    private decimal movCheque;

    [ObservableProperty]
    private string movChequen;

    [ObservableProperty]
    private decimal movCredito;

    [ObservableProperty]
    private decimal movDevuelta;

    [ObservableProperty]
    private decimal movRma;

    [ObservableProperty]
    private string movRma1;

    [ObservableProperty]
    private string movRma2;

    [ObservableProperty]
    private string movRma3;

    [ObservableProperty]
    private decimal movAnticipo;

    [ObservableProperty]
    private string movAnt1;

    [ObservableProperty]
    private string movAnt2;

    [ObservableProperty]
    private string movAnt3;

    /// <summary>
    /// Held as plain text, unlike the DateOnly? fields above, so nothing in this class parses or
    /// checks its format.
    /// </summary>
    [ObservableProperty]
    private string movFechah;

    [ObservableProperty]
    private decimal movEgresos;

    [ObservableProperty]
    private decimal movCantimp;

    [ObservableProperty]
    private char movProcedencia;

    [ObservableProperty]
    private decimal movMontous;

    [ObservableProperty]
    private decimal movFleteus;

    [ObservableProperty]
    private decimal movTasa;

    [ObservableProperty]
    private decimal movGasto1;

    [ObservableProperty]
    private decimal movGasto2;

    [ObservableProperty]
    private decimal movGasto3;

    [ObservableProperty]
    private decimal movGasto4;

    [ObservableProperty]
    private decimal movGasto5;

    [ObservableProperty]
    private decimal movGasto6;

    [ObservableProperty]
    private decimal movFactor;

    [ObservableProperty]
    private char movSino;

    [ObservableProperty]
    private char movCierre;

    [ObservableProperty]
    private decimal movMontod;

    [ObservableProperty]
    private decimal movMontou;

    [ObservableProperty]
    private char movAutorizado;

    [ObservableProperty]
    private string movPagare;

    [ObservableProperty]
    private string movUsuario;

    /// <summary>
    /// Also a string, so whatever text is assigned is kept exactly as given.
    /// </summary>
    [ObservableProperty]
    private string movDatetime;

    [ObservableProperty]
    private string notaCredito;

    [ObservableProperty]
    private decimal movInteres;

    [ObservableProperty]
    private decimal movTotbruto;

    [ObservableProperty]
    private decimal movTotneto;

    [ObservableProperty]
    private string contrato;

    [ObservableProperty]
    private string detalle;

    [ObservableProperty]
    private string det01;

    [ObservableProperty]
    private string det02;

    [ObservableProperty]
    private string det03;

    [ObservableProperty]
    private string cedula;

    [ObservableProperty]
    private string movNcf;

    [ObservableProperty]
    private char movNcftp;

    [ObservableProperty]
    private decimal movSemana;

    [ObservableProperty]
    private decimal movPrebulto;

    [ObservableProperty]
    private decimal movBultos;

    [ObservableProperty]
    private char movPrecio;

    [ObservableProperty]
    private char movTipo;

    [ObservableProperty]
    private decimal movEnviado;

    [ObservableProperty]
    private string tip;

    /// <summary>
    /// MovGrupo1 is a char? that is separate from the string MovGrupo above; null here means it was
    /// never set.
    /// </summary>
    [ObservableProperty]
    private char? movGrupo1;

    /// <summary>
    /// MovEgresos (decimal, starts at 0) and this MovEgreso (decimal?, starts null) are two
    /// separate generated properties. A one-letter slip in a binding path silently binds to the
    /// other one.
    /// </summary>
    [ObservableProperty]
    private decimal? movEgreso;

    /// <summary>
    /// This is a plain int, so 0 is its unset value, while the int? sequence fields further down
    /// use null.
    /// </summary>
    [ObservableProperty]
    private int movSecuencia;

    [ObservableProperty]
    private string rzo;

    [ObservableProperty]
    private char? zon;

    [ObservableProperty]
    private string des;

    [ObservableProperty]
    private string bul;

    [ObservableProperty]
    private string bul1;

    [ObservableProperty]
    private string movCliesuplr;

    [ObservableProperty]
    private string movNumtar;

    [ObservableProperty]
    private string movBancot;

    [ObservableProperty]
    private string movNumcheq;

    [ObservableProperty]
    private string movBenef;

    [ObservableProperty]
    private string movBancoc;

    [ObservableProperty]
    private string movTipotar;

    [ObservableProperty]
    private decimal? movBalance;

    [ObservableProperty]
    private string tconCodigo;

    [ObservableProperty]
    private string movAviso;

    [ObservableProperty]
    private string movSolped;

    [ObservableProperty]
    private decimal? serCodigo;

    [ObservableProperty]
    private int? movPuntosgen;

    [ObservableProperty]
    private decimal movSecuenciacuadre;

    [ObservableProperty]
    private string cajaCod;

    [ObservableProperty]
    private string movRazonsocial;

    [ObservableProperty]
    private bool? movFacturado;

    [ObservableProperty]
    private int? codigoTarpref;

    [ObservableProperty]
    private int? ptosGenerados;

    [ObservableProperty]
    private string factOrigen;

    [ObservableProperty]
    private string numcen;

    [ObservableProperty]
    private int? tipoDevId;

    [ObservableProperty]
    private string movApartado;

    /// <summary>
    /// Both short fields read 0 when they are not assigned.
    /// </summary>
    [ObservableProperty]
    private short movClasificacion;

    [ObservableProperty]
    private string movReferenciacnt;

    [ObservableProperty]
    private short movTipoItbis;

    /// <summary>
    /// This is the only field declared string?, and the rest are plain string. None is initialized,
    /// so all of them start null alike, and code that reads any of them must allow for null.
    /// </summary>
    [ObservableProperty]
    private string? pedidoNumcen;

    [ObservableProperty]
    private int? movSecuenciarecarga;

    [ObservableProperty]
    private bool? movHasidoimprimida;

    [ObservableProperty]
    private string movNif;

    [ObservableProperty]
    private bool? movAutorizaModificar;

    [ObservableProperty]
    private decimal? movRecargo;

    [ObservableProperty]
    private string movBanco;

    [ObservableProperty]
    private DateOnly? movFechacarta;

    [ObservableProperty]
    private int? idMoneda;

    [ObservableProperty]
    private string movAttachmentFile;

    [ObservableProperty]
    private bool? movItbisRetenido;

    [ObservableProperty]
    private decimal? movMontoley;

    [ObservableProperty]
    private decimal? porcAumentoFactTarj;

    [ObservableProperty]
    private int? movBoletasGeneradas;

    [ObservableProperty]
    private bool? movFactseguro;

    [ObservableProperty]
    private bool? movProduccionCerrada;

    [ObservableProperty]
    private int? produccionId;

    [ObservableProperty]
    private bool? facturaRanchera;

    [ObservableProperty]
    private bool? boletasImpresas;

    [ObservableProperty]
    private decimal? movCoberturaDevolucion;

    [ObservableProperty]
    private bool? movCobrada;

    [ObservableProperty]
    private int? movSecuenciaPedido;

    [ObservableProperty]
    private decimal? movBonoEmpresarial;

    [ObservableProperty]
    private int? mobileBoxQuantity;

    /// <summary>
    /// Unlike most id fields here, this is a non-nullable int, so an unset value reads 0 instead of
    /// null.
    /// </summary>
    [ObservableProperty]
    private int idClasificacionVenta;

    [ObservableProperty]
    private string codigoRepartidor;

    [ObservableProperty]
    private bool? movSincronizada;

    [ObservableProperty]
    private decimal? porcientoAplicado;

    [ObservableProperty]
    private string numeroLoteria;

    [ObservableProperty]
    private int? movSecuenciaCotizacion;

    [ObservableProperty]
    private string movCodigoCotizacion;

    [ObservableProperty]
    private string numcenCotizacion;

    [ObservableProperty]
    private bool? itbisExonerado;

    [ObservableProperty]
    private decimal? movPropinaVoluntaria;

    [ObservableProperty]
    private bool? movEntregadomicilio;

    [ObservableProperty]
    private int? idOrigenventa;

    [ObservableProperty]
    private decimal? movTransferencia;

    [ObservableProperty]
    private string movComprobantetransf;

    [ObservableProperty]
    private string movCuentatransf;

    [ObservableProperty]
    private string movNcfelectronico;

    [ObservableProperty]
    private DateOnly? movFechavencecfe;

    [ObservableProperty]
    private string movCodigoseguridadcfe;

    [ObservableProperty]
    private string movUrlncfelectronico;

    [ObservableProperty]
    private DateOnly? movFechafirmaencf;

    [ObservableProperty]
    private int? idTipomodificacionecf;

    /// <summary>
    /// ObservableCollection raises CollectionChanged on Add, Remove and Clear, so a list bound to
    /// InvMovItems updates in place. The InvMovItems property itself notifies only when a different
    /// collection instance is assigned. It starts null, so a collection must be assigned before
    /// items are added.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<InvMovItemViewModel> invMovItems;

    /// <summary>
    /// Starts null. Assigning another instance raises PropertyChanged, but changes inside that
    /// object notify only through its own properties.
    /// </summary>
    [ObservableProperty]
    private CxcVendedoreViewModel cxcVendedore;

    /// <summary>
    /// A plain List raises no events on Add or Remove, so views bound to CxcFacturas see changes
    /// only when a new list is assigned. The equality check compares references, so assigning the
    /// same list again after editing it raises nothing.
    /// </summary>
    [ObservableProperty]
    private List<CxcFacturaViewModel> cxcFacturas;

    /// <summary>
    /// Starts false. Setting it to true and then false raises two PropertyChanged events, while
    /// setting it to true twice raises one, because the setter skips equal values.
    /// </summary>
    [ObservableProperty]
    private bool selected;
}
