/*
 * Holds one company record's plain values and its related Data.Models entity collections as
 * bindable state for the UI layer. Each field marked with the toolkit's ObservableProperty
 * attribute makes the source generator emit a matching PascalCase property on this partial class.
 * That property's setter raises PropertyChanging and PropertyChanged through the ObservableObject
 * base. The class has no methods or logic of its own.
 */
using JaltaNix.Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;

public partial class SisCompaniaViewModel : ObservableObject
{
    /// <summary>
    /// The generator exposes this field as CiaCodigo. Writing the public field directly changes the
    /// value without notifying bindings; only the generated setter does that. Strings start as null
    /// until assigned.
    /// </summary>
    [ObservableProperty] public string ciaCodigo;
    [ObservableProperty] public string ciaNombre;
    [ObservableProperty] public string ciaDetalle;
    [ObservableProperty] public string ciaDireccion;
    [ObservableProperty] public string ciaCiudad;
    [ObservableProperty] public string ciaTelefonos;
    [ObservableProperty] public string ciaRnc;
    /// <summary>
    /// Nullable, so "no date" stays distinct from a real date. The generated setter compares old
    /// and new values with the default equality comparer, so assigning the same date again raises
    /// no change event.
    /// </summary>
    [ObservableProperty] public DateOnly? ciaExpira;
    [ObservableProperty] public char ciaStatusExpira;
    /// <summary>
    /// char flags start as '\0' until assigned, so a fresh instance holds no status letter at all.
    /// </summary>
    [ObservableProperty] public char ciaStatus;
    [ObservableProperty] public string ciaRdatos;
    [ObservableProperty] public char ciaIntegracion;
    [ObservableProperty] public char ciaPagare;
    [ObservableProperty] public DateOnly? ciaCuadre;
    [ObservableProperty] public string ciaRcxp;
    [ObservableProperty] public string ciaWebemail;
    [ObservableProperty] public string ciaSlogan;
    [ObservableProperty] public string ciaPropietario;
    [ObservableProperty] public string ciaRcnt;
    [ObservableProperty] public string ciaRcxc;
    [ObservableProperty] public char ciaVisible;
    [ObservableProperty] public string ciaLogo;
    [ObservableProperty] public char ciaPorcientoFactnormal;
    /// <summary>
    /// short settings start at 0 when never assigned, and bindings cannot tell that apart from an
    /// explicit 0.
    /// </summary>
    [ObservableProperty] public short ciaMultimoneda;
    [ObservableProperty] public short formatoId;
    [ObservableProperty] public bool ciaTarjetaSolidaridad;
    [ObservableProperty] public short ciaImpresorafiscal;
    [ObservableProperty] public int idMoneda;
    [ObservableProperty] public bool ciaMultimonedaFact;
    [ObservableProperty] public short ciaArchivosAdjuntos;
    [ObservableProperty] public bool ciaUsarmenupersonalizado;
    [ObservableProperty] public bool ciaUsarUnicoingreso;
    [ObservableProperty] public string distribuidoraId;
    [ObservableProperty] public bool ciaUsarCobertura;
    [ObservableProperty] public bool ciaUsarVariantesProductos;
    [ObservableProperty] public bool internetObligatorio;
    [ObservableProperty] public string clieCodigoProveedor;
    [ObservableProperty] public bool ciaItbisSumadoRegesp;
    [ObservableProperty] public bool ciaConectadaPosCardnet;
    [ObservableProperty] public bool ciaConectadaPosAzul;
    [ObservableProperty] public bool ciaConectadaPosVisanet;
    [ObservableProperty] public bool ciaManejaLoteria;
    [ObservableProperty] public bool ciaManejaLotes;
    [ObservableProperty] public string ciaRegistroEstado;
    [ObservableProperty] public bool ciaVerAnexoa;
    [ObservableProperty] public bool ciaUsarSeriales;
    [ObservableProperty] public bool setConfCompaniaImpresora;
    [ObservableProperty] public bool setFacturaConsolidadaPuntoventa;
    [ObservableProperty] public short ciaMetodocosto;
    [ObservableProperty] public bool setValidarPlacaConduces;
    [ObservableProperty] public string permisoAmbiental;
    /// <summary>
    /// Unlike idMoneda, which defaults to 0, this nullable id stays null until set, so "not chosen"
    /// can be told apart from id 0.
    /// </summary>
    [ObservableProperty] public int? idMonedaLocal;
    /// <summary>
    /// Nullable bools are three-state. Null is neither true nor false, so a checkbox bound here may
    /// show an indeterminate state.
    /// </summary>
    [ObservableProperty] public bool? usarPrima;
    [ObservableProperty] public int? idSegundaMoneda;
    [ObservableProperty] public bool? usarTasaunica;
    [ObservableProperty] public bool? ciaAcogidarst;
    [ObservableProperty] public bool ciaEnviarExento;
    [ObservableProperty] public bool? ciaUsarinventarioubicaciones;
    [ObservableProperty] public bool? ciaUsarcostomercado;
    [ObservableProperty] public bool? ciaIntegracionRispacs;
    [ObservableProperty] public bool? ciaUsarmetodoueps;
    /// <summary>
    /// Collection properties notify only when the whole instance is replaced, since equality is by
    /// reference. Adding to or removing from the same ICollection raises nothing on this view
    /// model, because ICollection itself does not report changes.
    /// </summary>
    [ObservableProperty] public ICollection<Capacitacione> capacitaciones;
    [ObservableProperty] public ICollection<Cntbancocentro> cntbancocentros;
    [ObservableProperty] public ICollection<Cntrebat> cntrebats;
    [ObservableProperty] public ICollection<Cntrefam> cntrefams;
    [ObservableProperty] public ICollection<Cntreite> cntreites;
    [ObservableProperty] public ICollection<Cntretra> cntretras;
    [ObservableProperty] public ICollection<CxcTiposDocumento> cxcTiposDocumentos;
    [ObservableProperty] public ICollection<DescuentoSeguro> descuentoSeguros;
    [ObservableProperty] public ICollection<DescuentosRecurrente> descuentosRecurrentes;
    [ObservableProperty] public ICollection<EmpleadoEvento> empleadoEventos;
    [ObservableProperty] public ICollection<IngresosRecurrente> ingresosRecurrentes;
    [ObservableProperty] public ICollection<NomConfarchbanco> nomConfarchbancos;
    [ObservableProperty] public ICollection<NomEmpAmonestacione> nomEmpAmonestaciones;
    [ObservableProperty] public ICollection<NomEmpAusencia> nomEmpAusencia;
    [ObservableProperty] public ICollection<NomEmpleado> nomEmpleados;
    [ObservableProperty] public ICollection<NomEmppermiso> nomEmppermisos;
    [ObservableProperty] public ICollection<NomEmpsueldo> nomEmpsueldos;
    [ObservableProperty] public ICollection<NomLicenciasMedica> nomLicenciasMedicas;
    [ObservableProperty] public ICollection<NomPonch> nomPonches;
    [ObservableProperty] public ICollection<NomPrestamo> nomPrestamos;
    [ObservableProperty] public ICollection<NomProyecto> nomProyectos;
    /// <summary>
    /// A single related object rather than a collection. It is null until assigned, and replacing
    /// it with another instance raises change events.
    /// </summary>
    [ObservableProperty] public NomSecuencia nomSecuencia;
    [ObservableProperty] public ICollection<NomSolicitudVacacione> nomSolicitudVacaciones;
    [ObservableProperty] public ICollection<OtrosDescuento> otrosDescuentos;
    [ObservableProperty] public ICollection<OtrosIngreso> otrosIngresos;
    [ObservableProperty] public ICollection<Reconocimiento> reconocimientos;
    [ObservableProperty] public ICollection<SaldoFavorIsr> saldoFavorIsrs;
    [ObservableProperty] public ICollection<SisLote> sisLotes;
    [ObservableProperty] public ICollection<SisPeriodo> sisPeriodos;
    [ObservableProperty] public ICollection<TiposDescuento> tiposDescuentos;
    [ObservableProperty] public ICollection<TiposIngreso> tiposIngresos;
    [ObservableProperty] public ICollection<TiposPrestamo> tiposPrestamos;
}
