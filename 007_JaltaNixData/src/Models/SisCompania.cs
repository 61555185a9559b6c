/*
 * Holds one SisCompania row under the required string CiaCodigo, with its settings as scalar
 * properties and its related rows as navigation properties. SisConfigura, SisLote, SisPeriodo,
 * SisMovCium, SisUsuAlmacen, SisUsuCaja and SisUsuCentro each carry a CiaCodigo and a
 * CiaCodigoNavigation of this type, and this class holds a collection of each of those types.
 * SisMovSis reaches it through its SisCompania property. Settings use three flag styles: char,
 * short, and bool or bool?. Each flag has to be read by its own type; they are not
 * interchangeable.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public class SisCompania
{
    /// <summary>
    /// Required text. The null! initializer only quiets the nullable checker, so a newly
    /// constructed instance still holds null here until a value is assigned.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public string? CiaNombre { get; set; }

    public string? CiaDetalle { get; set; }

    public string? CiaDireccion { get; set; }

    public string? CiaCiudad { get; set; }

    public string? CiaTelefonos { get; set; }

    public string? CiaRnc { get; set; }

    /// <summary>
    /// CiaExpira and CiaCuadre are DateOnly?, so null means no date is recorded. They carry no
    /// time-of-day part.
    /// </summary>
    public DateOnly? CiaExpira { get; set; }

    /// <summary>
    /// Char flags such as this one, CiaStatus, CiaIntegracion, CiaPagare, CiaVisible and
    /// CiaPorcientoFactnormal default to '\0' on a new instance, not to any letter. A comparison
    /// with a letter will not match until the field is set explicitly.
    /// </summary>
    public char CiaStatusExpira { get; set; }

    public string? CiaRdatos { get; set; }

    public string? CiaRcxp { get; set; }

    public char CiaStatus { get; set; }

    public char CiaIntegracion { get; set; }

    public char CiaPagare { get; set; }

    public DateOnly? CiaCuadre { get; set; }

    public string? CiaPropietario { get; set; }

    public string? CiaWebemail { get; set; }

    public string? CiaSlogan { get; set; }

    public string? CiaRcnt { get; set; }

    public string? CiaRcxc { get; set; }

    public char CiaVisible { get; set; }

    public char CiaPorcientoFactnormal { get; set; }

    public string? CiaLogo { get; set; }

    /// <summary>
    /// CiaMultimoneda, FormatoId, CiaImpresorafiscal, CiaArchivosAdjuntos and CiaMetodocosto are
    /// short rather than bool, so they can hold more than two states. Test them against a stored
    /// number, not as true or false.
    /// </summary>
    public short CiaMultimoneda { get; set; }

    public short FormatoId { get; set; }

    public bool CiaTarjetaSolidaridad { get; set; }

    public string? DistribuidoraId { get; set; }

    public short CiaImpresorafiscal { get; set; }

    public string? ClieCodigoProveedor { get; set; }

    /// <summary>
    /// IdMoneda is non-nullable and defaults to 0 when unset. IdMonedaLocal and IdSegundaMoneda
    /// below are int? and use null for absence, so code comparing the three must handle both
    /// conventions.
    /// </summary>
    public int IdMoneda { get; set; }

    /// <summary>
    /// Unlike the short CiaMultimoneda, this is a plain bool.
    /// </summary>
    public bool CiaMultimonedaFact { get; set; }

    public short CiaArchivosAdjuntos { get; set; }

    public bool CiaUsarmenupersonalizado { get; set; }

    public bool CiaUsarUnicoingreso { get; set; }

    public bool CiaUsarCobertura { get; set; }

    public string? CiaRegistroEstado { get; set; }

    public bool CiaUsarVariantesProductos { get; set; }

    public bool InternetObligatorio { get; set; }

    public bool CiaItbisSumadoRegesp { get; set; }

    public bool CiaConectadaPosCardnet { get; set; }

    public bool CiaConectadaPosAzul { get; set; }

    public bool CiaConectadaPosVisanet { get; set; }

    public string? PermisoAmbiental { get; set; }

    public bool CiaManejaLoteria { get; set; }

    public bool CiaManejaLotes { get; set; }

    public bool CiaVerAnexoa { get; set; }

    public bool CiaUsarSeriales { get; set; }

    public bool SetConfCompaniaImpresora { get; set; }

    public bool SetFacturaConsolidadaPuntoventa { get; set; }

    public short CiaMetodocosto { get; set; }

    public bool SetValidarPlacaConduces { get; set; }

    public int? IdMonedaLocal { get; set; }

    /// <summary>
    /// The bool? flags, such as UsarPrima, UsarTasaunica, CiaAcogidarst and
    /// CiaFacturacionelectronica, have three states. Null is neither true nor false, so a condition
    /// needs ?? or HasValue to give it a meaning.
    /// </summary>
    public bool? UsarPrima { get; set; }

    public int? IdSegundaMoneda { get; set; }

    public bool? UsarTasaunica { get; set; }

    public bool? CiaAcogidarst { get; set; }

    public bool CiaEnviarExento { get; set; }

    public bool? CiaUsarinventarioubicaciones { get; set; }

    public bool? CiaUsarcostomercado { get; set; }

    public bool? CiaIntegracionRispacs { get; set; }

    public bool? CiaUsarmetodoueps { get; set; }

    public bool? CiaFacturacionelectronica { get; set; }

    public bool CiaArquearordenNc { get; set; }

    public bool CiaImportarServicios { get; set; }

    /// <summary>
    /// Decimal that defaults to 0 on a new instance. Nothing in this class limits its range.
    /// </summary>
    public decimal MontoMaximoFacturaConsumo { get; set; }

    public bool CiaActivaKoneksi { get; set; }

    public bool ActivarApiCyvinixRnc { get; set; }

    /// <summary>
    /// Every collection navigation starts as an empty List, so callers can Add or enumerate without
    /// a null check. Assigning null to one removes that guarantee.
    /// </summary>
    public virtual ICollection<Capacitacione> Capacitaciones { get; set; } = new List<Capacitacione>();

    /// <summary>
    /// Single optional navigations (CiaSetup, CxcConfiguracione, InvSetgeneral and NomSecuencia)
    /// hold at most one related object. They are null when none is attached.
    /// </summary>
    public virtual CiaSetup? CiaSetup { get; set; }

    public virtual ICollection<Cntbancocentro> Cntbancocentros { get; set; } = new List<Cntbancocentro>();

    public virtual ICollection<Cntrebat> Cntrebats { get; set; } = new List<Cntrebat>();

    public virtual ICollection<Cntreco1> Cntreco1s { get; set; } = new List<Cntreco1>();

    public virtual ICollection<Cntrefam> Cntrefams { get; set; } = new List<Cntrefam>();

    public virtual ICollection<Cntreite> Cntreites { get; set; } = new List<Cntreite>();

    public virtual ICollection<Cntretra> Cntretras { get; set; } = new List<Cntretra>();

    public virtual ICollection<CxcMovHead> CxcMovHeads { get; set; } = new List<CxcMovHead>();

    public virtual CxcConfiguracione? CxcConfiguracione { get; set; }

    /// <summary>
    /// CxcSecuencia, NomEmpAusencia and SisMovCia have singular-looking names but are collections.
    /// </summary>
    public virtual ICollection<CxcSecuencia> CxcSecuencia { get; set; } = new List<CxcSecuencia>();

    public virtual ICollection<CxcTiposDocumento> CxcTiposDocumentos { get; set; } = new List<CxcTiposDocumento>();

    public virtual ICollection<DescuentoSeguro> DescuentoSeguros { get; set; } = new List<DescuentoSeguro>();

    public virtual ICollection<DescuentosRecurrente> DescuentosRecurrentes { get; set; } = new List<DescuentosRecurrente>();

    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    public virtual ICollection<FacturasNomina> FacturasNominas { get; set; } = new List<FacturasNomina>();

    public virtual ICollection<IngresosRecurrente> IngresosRecurrentes { get; set; } = new List<IngresosRecurrente>();

    public virtual ICollection<InvCaja> InvCajas { get; set; } = new List<InvCaja>();

    public virtual ICollection<InvCajero> InvCajeros { get; set; } = new List<InvCajero>();

    public virtual ICollection<InvCuadre> InvCuadres { get; set; } = new List<InvCuadre>();

    public virtual InvSetgeneral? InvSetgeneral { get; set; }

    public virtual NomSecuencia? NomSecuencia { get; set; }

    public virtual ICollection<NomActivacion> NomActivacions { get; set; } = new List<NomActivacion>();

    public virtual ICollection<NomConfarchbanco> NomConfarchbancos { get; set; } = new List<NomConfarchbanco>();

    public virtual ICollection<NomEmpAmonestacione> NomEmpAmonestaciones { get; set; } = new List<NomEmpAmonestacione>();

    public virtual ICollection<NomEmpAusencia> NomEmpAusencia { get; set; } = new List<NomEmpAusencia>();

    public virtual ICollection<NomEmpleado> NomEmpleados { get; set; } = new List<NomEmpleado>();

    public virtual ICollection<NomEmppermiso> NomEmppermisos { get; set; } = new List<NomEmppermiso>();

    public virtual ICollection<NomEmpsueldo> NomEmpsueldos { get; set; } = new List<NomEmpsueldo>();

    public virtual ICollection<NomLicenciasMedica> NomLicenciasMedicas { get; set; } = new List<NomLicenciasMedica>();

    public virtual ICollection<NomPonch> NomPonches { get; set; } = new List<NomPonch>();

    public virtual ICollection<NomPrestamo> NomPrestamos { get; set; } = new List<NomPrestamo>();

    public virtual ICollection<NomSolicitudVacacione> NomSolicitudVacaciones { get; set; } = new List<NomSolicitudVacacione>();

    public virtual ICollection<NomVacacione> NomVacaciones { get; set; } = new List<NomVacacione>();

    public virtual ICollection<OtrosDescuento> OtrosDescuentos { get; set; } = new List<OtrosDescuento>();

    public virtual ICollection<OtrosIngreso> OtrosIngresos { get; set; } = new List<OtrosIngreso>();

    public virtual ICollection<PrestamosPago> PrestamosPagos { get; set; } = new List<PrestamosPago>();

    public virtual ICollection<Reconocimiento> Reconocimientos { get; set; } = new List<Reconocimiento>();

    public virtual ICollection<ReportTemplate> ReportTemplates { get; set; } = new List<ReportTemplate>();

    public virtual ICollection<ReportTemplatesVariable> ReportTemplatesVariables { get; set; } = new List<ReportTemplatesVariable>();

    public virtual ICollection<SaldoFavorIsr> SaldoFavorIsrs { get; set; } = new List<SaldoFavorIsr>();

    public virtual ICollection<SisCodificacion> SisCodificacions { get; set; } = new List<SisCodificacion>();

    /// <summary>
    /// SisConfigura, SisLote, SisMovCium and SisPeriodo, held in these collections, each carry a
    /// non-null string CiaCodigo of the same kind as this class's CiaCodigo.
    /// </summary>
    public virtual ICollection<SisConfigura> SisConfiguras { get; set; } = new List<SisConfigura>();

    public virtual ICollection<SisLote> SisLotes { get; set; } = new List<SisLote>();

    public virtual ICollection<SisMovCium> SisMovCia { get; set; } = new List<SisMovCium>();

    public virtual ICollection<SisPeriodo> SisPeriodos { get; set; } = new List<SisPeriodo>();

    /// <summary>
    /// SisUsuAlmacen, SisUsuCaja and SisUsuCentro each also navigate to SisUsuario, which holds
    /// collections of the same three types. These rows tie a SisUsuario to this company through
    /// AlmaCodigo, CajaCodigo or Numcen respectively.
    /// </summary>
    public virtual ICollection<SisUsuAlmacen> SisUsuAlmacens { get; set; } = new List<SisUsuAlmacen>();

    public virtual ICollection<SisUsuCaja> SisUsuCajas { get; set; } = new List<SisUsuCaja>();

    public virtual ICollection<SisUsuCentro> SisUsuCentros { get; set; } = new List<SisUsuCentro>();

    public virtual ICollection<TiposDescuento> TiposDescuentos { get; set; } = new List<TiposDescuento>();

    public virtual ICollection<TiposIngreso> TiposIngresos { get; set; } = new List<TiposIngreso>();

    public virtual ICollection<TiposPrestamo> TiposPrestamos { get; set; } = new List<TiposPrestamo>();
}
