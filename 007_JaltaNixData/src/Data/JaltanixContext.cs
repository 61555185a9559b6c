using JaltaNix.Data.Models;
using static JaltaNix.Utilities.SharedData;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.Data;

public partial class JaltanixContext : DbContext
{
    /// <summary>
    /// Parameterless constructor for callers that create the context directly. With no options
    /// passed in, the provider and connection come entirely from OnConfiguring, which reads the
    /// shared Connection values.
    /// </summary>
    public JaltanixContext()
    {
    }

    /// <summary>
    /// Constructor for dependency injection or tests that build the options themselves.
    /// OnConfiguring still runs afterwards and calls UseNpgsql again, so options built for a
    /// different provider may conflict with it.
    /// </summary>
    public JaltanixContext(DbContextOptions<JaltanixContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Each DbSet below maps one table. The property name is the query root callers use, so
    /// renaming one breaks every query written against it. It is virtual so test doubles or proxies
    /// can override it.
    /// </summary>
    public virtual DbSet<Auditorium> Auditoria { get; set; }

    public virtual DbSet<AvanceSueldo> AvanceSueldos { get; set; }

    public virtual DbSet<Capacitacione> Capacitaciones { get; set; }

    public virtual DbSet<CapacitacionesEmpleado> CapacitacionesEmpleados { get; set; }

    public virtual DbSet<Centro> Centros { get; set; }

    public virtual DbSet<CiaSetup> CiaSetups { get; set; }

    public virtual DbSet<Cntbancocentro> Cntbancocentros { get; set; }

    public virtual DbSet<Cntrebat> Cntrebats { get; set; }

    public virtual DbSet<Cntrecen> Cntrecens { get; set; }

    public virtual DbSet<Cntreco1> Cntreco1s { get; set; }

    public virtual DbSet<Cntrecue> Cntrecues { get; set; }

    public virtual DbSet<Cntrefam> Cntrefams { get; set; }

    public virtual DbSet<Cntreite> Cntreites { get; set; }

    public virtual DbSet<Cntretip> Cntretips { get; set; }

    public virtual DbSet<Cntretra> Cntretras { get; set; }

    public virtual DbSet<Cntsolite> Cntsolites { get; set; }

    public virtual DbSet<Cntsoltip> Cntsoltips { get; set; }

    public virtual DbSet<Cntsoltra> Cntsoltras { get; set; }

    public virtual DbSet<Comisione> Comisiones { get; set; }

    public virtual DbSet<ConfiguracionCyvinixRoute> ConfiguracionCyvinixRoutes { get; set; }

    public virtual DbSet<Configuracione> Configuraciones { get; set; }

    public virtual DbSet<CxcBanco> CxcBancos { get; set; }

    public virtual DbSet<CxcCliente> CxcClientes { get; set; }

    public virtual DbSet<CxcCobradore> CxcCobradores { get; set; }

    public virtual DbSet<CxcConfiguracione> CxcConfiguraciones { get; set; }

    public virtual DbSet<CxcFactura> CxcFacturas { get; set; }

    public virtual DbSet<CxcMovHead> CxcMovHeads { get; set; }

    public virtual DbSet<CxcMovItem> CxcMovItems { get; set; }

    public virtual DbSet<CxcRelacionCobro> CxcRelacionCobros { get; set; }

    public virtual DbSet<CxcRepartidore> CxcRepartidores { get; set; }

    public virtual DbSet<CxcRuta> CxcRutas { get; set; }

    public virtual DbSet<CxcSecuencia> CxcSecuencias { get; set; }

    public virtual DbSet<CxcTiposDocumento> CxcTiposDocumentos { get; set; }

    public virtual DbSet<CxcVendedore> CxcVendedores { get; set; }

    public virtual DbSet<DeliveryInvoice> DeliveryInvoices { get; set; }

    public virtual DbSet<DescuentoSeguro> DescuentoSeguros { get; set; }

    public virtual DbSet<DescuentosRecurrente> DescuentosRecurrentes { get; set; }

    public virtual DbSet<DetailDeliveryInvoice> DetailDeliveryInvoices { get; set; }

    public virtual DbSet<Detalle> Detalles { get; set; }

    public virtual DbSet<DetalleSaldoFavor> DetalleSaldoFavors { get; set; }

    public virtual DbSet<DevolucionDetalle> DevolucionDetalles { get; set; }

    public virtual DbSet<Devolucione> Devoluciones { get; set; }

    public virtual DbSet<DiasFestivo> DiasFestivos { get; set; }

    public virtual DbSet<EmpDiaLibre> EmpDiaLibres { get; set; }

    public virtual DbSet<EmpHorario> EmpHorarios { get; set; }

    public virtual DbSet<EmpHorariosDetalle> EmpHorariosDetalles { get; set; }

    public virtual DbSet<Encabezado> Encabezados { get; set; }

    public virtual DbSet<FacturasNomina> FacturasNominas { get; set; }

    public virtual DbSet<HSecuenciancf> HSecuenciancfs { get; set; }

    public virtual DbSet<IngresosRecurrente> IngresosRecurrentes { get; set; }

    public virtual DbSet<InvAlmacene> InvAlmacenes { get; set; }

    public virtual DbSet<InvCaja> InvCajas { get; set; }

    public virtual DbSet<InvCajero> InvCajeros { get; set; }

    public virtual DbSet<InvCuadre> InvCuadres { get; set; }

    public virtual DbSet<InvMovHead> InvMovHeads { get; set; }

    /// <summary>
    /// InvMovHeadxes is a separate set from InvMovHeads, with its own entity type. Rows in one are
    /// not visible through the other.
    /// </summary>
    public virtual DbSet<InvMovHeadx> InvMovHeadxes { get; set; }

    public virtual DbSet<InvMovItem> InvMovItems { get; set; }

    public virtual DbSet<InvProducto> InvProductos { get; set; }

    public virtual DbSet<InvSetgeneral> InvSetgenerals { get; set; }

    public virtual DbSet<InvUnidade> InvUnidades { get; set; }

    /// <summary>
    /// InvUnidadests and InvUnidades are distinct sets over different entity types, despite the
    /// near-identical names.
    /// </summary>
    public virtual DbSet<InvUnidadest> InvUnidadests { get; set; }

    public virtual DbSet<Liquidacion> Liquidacions { get; set; }

    public virtual DbSet<LiquidacionDetalle> LiquidacionDetalles { get; set; }

    public virtual DbSet<Modulo> Modulos { get; set; }

    public virtual DbSet<Motivo> Motivos { get; set; }

    public virtual DbSet<NomActivacion> NomActivacions { get; set; }

    public virtual DbSet<NomAdmFondosp> NomAdmFondosps { get; set; }

    public virtual DbSet<NomAdmRiesgo> NomAdmRiesgos { get; set; }

    public virtual DbSet<NomAfp> NomAfps { get; set; }

    public virtual DbSet<NomBonificacion> NomBonificacions { get; set; }

    public virtual DbSet<NomCargo> NomCargos { get; set; }

    public virtual DbSet<NomConfLiquidacionInfo> NomConfLiquidacionInfos { get; set; }

    public virtual DbSet<NomConfarchbanco> NomConfarchbancos { get; set; }

    public virtual DbSet<NomDepartamento> NomDepartamentos { get; set; }

    public virtual DbSet<NomDiasLaborable> NomDiasLaborables { get; set; }

    public virtual DbSet<NomEmpAmonestacione> NomEmpAmonestaciones { get; set; }

    public virtual DbSet<NomEmpAusencia> NomEmpAusencias { get; set; }

    public virtual DbSet<NomEmpSancione> NomEmpSanciones { get; set; }

    public virtual DbSet<NomEmpleado> NomEmpleados { get; set; }

    public virtual DbSet<NomEmpleadoEmpHorario> NomEmpleadoEmpHorarios { get; set; }

    public virtual DbSet<NomEmpleadoPoncheLocalizacion> NomEmpleadoPoncheLocalizacions { get; set; }

    public virtual DbSet<NomEmppermiso> NomEmppermisos { get; set; }

    public virtual DbSet<NomEmpsueldo> NomEmpsueldos { get; set; }

    public virtual DbSet<NomFamiliare> NomFamiliares { get; set; }

    public virtual DbSet<NomHorasDoble> NomHorasDobles { get; set; }

    public virtual DbSet<NomHorasExtra> NomHorasExtras { get; set; }

    public virtual DbSet<NomHorasFeriada> NomHorasFeriadas { get; set; }

    public virtual DbSet<NomHorasNocturna> NomHorasNocturnas { get; set; }

    public virtual DbSet<NomHorasNormale> NomHorasNormales { get; set; }

    public virtual DbSet<NomLicenciasMedica> NomLicenciasMedicas { get; set; }

    public virtual DbSet<NomLicenciasMedicasAnexo> NomLicenciasMedicasAnexos { get; set; }

    public virtual DbSet<NomLiquidacion> NomLiquidacions { get; set; }

    public virtual DbSet<NomNacionalidade> NomNacionalidades { get; set; }

    public virtual DbSet<NomNivelesAcademico> NomNivelesAcademicos { get; set; }

    public virtual DbSet<NomPonch> NomPonches { get; set; }

    public virtual DbSet<NomPonchesReloj> NomPonchesRelojs { get; set; }

    /// <summary>
    /// NomPonchexes is a separate set from NomPonches and NomPonchesRelojs, each with its own
    /// entity type. Queries over punches must pick the set deliberately.
    /// </summary>
    public virtual DbSet<NomPonchex> NomPonchexes { get; set; }

    public virtual DbSet<NomPrestamo> NomPrestamos { get; set; }

    /// <summary>
    /// The set name is the singular NomRegalia while the entity is NomRegalium. Callers must use
    /// the name exactly as written here.
    /// </summary>
    public virtual DbSet<NomRegalium> NomRegalia { get; set; }

    public virtual DbSet<NomSaldoFavor> NomSaldoFavors { get; set; }

    public virtual DbSet<NomSecuencia> NomSecuencias { get; set; }

    public virtual DbSet<NomSolicitudVacacione> NomSolicitudVacaciones { get; set; }

    public virtual DbSet<NomTablaisr> NomTablaisrs { get; set; }

    public virtual DbSet<NomTipoAmonestacion> NomTipoAmonestacions { get; set; }

    public virtual DbSet<NomTipoAusencia> NomTipoAusencias { get; set; }

    public virtual DbSet<NomTipoSancione> NomTipoSanciones { get; set; }

    public virtual DbSet<NomTipoSangre> NomTipoSangres { get; set; }

    public virtual DbSet<NomTiposLicenciasMedica> NomTiposLicenciasMedicas { get; set; }

    public virtual DbSet<NomTippermiso> NomTippermisos { get; set; }

    public virtual DbSet<NomVacacione> NomVacaciones { get; set; }

    public virtual DbSet<NominaNotificacionHistorial> NominaNotificacionHistorials { get; set; }

    public virtual DbSet<OtrosDescuento> OtrosDescuentos { get; set; }

    public virtual DbSet<OtrosIngreso> OtrosIngresos { get; set; }

    public virtual DbSet<Pantalla> Pantallas { get; set; }

    public virtual DbSet<PermisosUsuario> PermisosUsuarios { get; set; }

    public virtual DbSet<PoncheLocalizacion> PoncheLocalizacions { get; set; }

    public virtual DbSet<PrestamosNomina> PrestamosNominas { get; set; }

    public virtual DbSet<PrestamosPago> PrestamosPagos { get; set; }

    public virtual DbSet<ProductAuditDetail> ProductAuditDetails { get; set; }

    public virtual DbSet<ProductAuditHead> ProductAuditHeads { get; set; }

    public virtual DbSet<ProgramVersion> ProgramVersions { get; set; }

    public virtual DbSet<RazonLiquidacion> RazonLiquidacions { get; set; }

    public virtual DbSet<Reconocimiento> Reconocimientos { get; set; }

    public virtual DbSet<Reloj> Relojs { get; set; }

    public virtual DbSet<ReportTemplate> ReportTemplates { get; set; }

    public virtual DbSet<ReportTemplatesType> ReportTemplatesTypes { get; set; }

    public virtual DbSet<ReportTemplatesVariable> ReportTemplatesVariables { get; set; }

    public virtual DbSet<SaldoFavorIsr> SaldoFavorIsrs { get; set; }

    /// <summary>
    /// The entity is SecuenciaCfe but the set is named SecuenciaCves. Queries must use
    /// SecuenciaCves.
    /// </summary>
    public virtual DbSet<SecuenciaCfe> SecuenciaCves { get; set; }

    /// <summary>
    /// SisAuditoria is a separate set from Auditoria, declared earlier. They map different entity
    /// types, so writing to one does not populate the other.
    /// </summary>
    public virtual DbSet<SisAuditorium> SisAuditoria { get; set; }

    public virtual DbSet<SisBitacora> SisBitacoras { get; set; }

    public virtual DbSet<SisCiudade> SisCiudades { get; set; }

    public virtual DbSet<SisCodificacion> SisCodificacions { get; set; }

    public virtual DbSet<SisCompania> SisCompanias { get; set; }

    public virtual DbSet<SisConfigura> SisConfiguras { get; set; }

    public virtual DbSet<SisDenominacion> SisDenominaciones { get; set; }

    public virtual DbSet<SisLote> SisLotes { get; set; }

    /// <summary>
    /// The set SisMovCia holds SisMovCium entities. The names differ, so searching by one will not
    /// find the other.
    /// </summary>
    public virtual DbSet<SisMovCium> SisMovCia { get; set; }

    public virtual DbSet<SisMovPrg> SisMovPrgs { get; set; }

    public virtual DbSet<SisPaise> SisPaises { get; set; }

    public virtual DbSet<SisPeriodo> SisPeriodos { get; set; }

    /// <summary>
    /// The set SisProvincia holds SisProvincium entities. Use the set name as written.
    /// </summary>
    public virtual DbSet<SisProvincium> SisProvincia { get; set; }

    public virtual DbSet<SisSector> SisSectors { get; set; }

    public virtual DbSet<SisUsuAlmacen> SisUsuAlmacens { get; set; }

    public virtual DbSet<SisUsuCaja> SisUsuCajas { get; set; }

    public virtual DbSet<SisUsuCentro> SisUsuCentros { get; set; }

    public virtual DbSet<SisUsuario> SisUsuarios { get; set; }

    public virtual DbSet<SisUsuariosActivo> SisUsuariosActivos { get; set; }

    public virtual DbSet<SubModulo> SubModulos { get; set; }

    public virtual DbSet<Sucursal> Sucursals { get; set; }

    public virtual DbSet<TipoIdentificacion> TipoIdentificacions { get; set; }

    public virtual DbSet<TiposDescuento> TiposDescuentos { get; set; }

    public virtual DbSet<TiposIngreso> TiposIngresos { get; set; }

    public virtual DbSet<TiposNomina> TiposNominas { get; set; }

    public virtual DbSet<TiposPrestamo> TiposPrestamos { get; set; }

    public virtual DbSet<VisitaCliente> VisitaClientes { get; set; }

    public virtual DbSet<VolanteHistorial> VolanteHistorials { get; set; }

    public virtual DbSet<VoucherDetail> VoucherDetails { get; set; }

    public virtual DbSet<VoucherInvoice> VoucherInvoices { get; set; }

    /// <summary>
    /// OnConfiguring runs for every instance, including one built from options, so this connection
    /// always applies unless the supplied options already chose a provider. The string is assembled
    /// from the shared Connection values each time a context is configured, so a change to those
    /// values reaches only contexts created afterwards. A Host, Database, Username or Password
    /// containing a semicolon or equals sign would break the key=value format, because nothing here
    /// quotes them.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
#warning To protect potentially sensitive information in your connection string, you should move it out of source code. You can avoid scaffolding the connection string by using the Name= syntax to read it from configuration - see https://go.microsoft.com/fwlink/?linkid=2131148. For more guidance on storing connection strings, see https://go.microsoft.com/fwlink/?LinkId=723263.
        => optionsBuilder.UseNpgsql($"Server={Connection.Host};Database={Connection.Database};User id={Connection.Username};Password={Connection.Password};Port={Connection.Port}");
}
