/*
 * Maps the application's PostgreSQL database for Entity Framework Core. Each DbSet exposes one
 * table, and OnModelCreating fixes table names, schemas, primary keys and relationships entity by
 * entity. Two passes run after all those entity blocks and touch every entity type configured
 * above. The first changes how every foreign key behaves on delete. The second sets the column
 * type for dates and gives required non-key columns a database default. Connection settings come
 * from the static SharedData.Connection values unless the caller has already supplied a provider
 * through the options constructor.
 */
using JaltaNix.Data.Models;
using ProgramVersion = JaltaNix.Data.ClockModels.ProgramVersion;
using static JaltaNix.Utilities.SharedData;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.Data;

public partial class JaltanixContext : DbContext
{
    /// <summary>
    /// Used when nothing is injected. OnConfiguring then finds the builder unconfigured and builds
    /// the Npgsql connection from SharedData.Connection, so those values must be filled before the
    /// first instance is created this way.
    /// </summary>
    public JaltanixContext()
    {
    }

    /// <summary>
    /// Used when options are built elsewhere, for example by dependency injection. If those options
    /// already name a provider, IsConfigured is true and the static connection settings are never
    /// read.
    /// </summary>
    public JaltanixContext(DbContextOptions<JaltanixContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// The DbSet properties are virtual so a subclass or a mocking library can replace them.
    /// DbContext assigns a set to each property that has a setter when the context is constructed,
    /// so none of them is null in normal use.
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

    public virtual DbSet<InvMovHeadx> InvMovHeadxes { get; set; }

    public virtual DbSet<InvMovItem> InvMovItems { get; set; }

    public virtual DbSet<InvProducto> InvProductos { get; set; }

    public virtual DbSet<InvSetgeneral> InvSetgenerals { get; set; }

    public virtual DbSet<InvUnidade> InvUnidades { get; set; }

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

    public virtual DbSet<NomPonchex> NomPonchexes { get; set; }

    public virtual DbSet<NomPrestamo> NomPrestamos { get; set; }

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

    /// <summary>
    /// ProgramVersion resolves to the alias at the top of the file, so this set holds the
    /// ClockModels type that is mapped to program_versions, with PatchNotes as a json column.
    /// </summary>
    public virtual DbSet<ProgramVersion> ProgramVersions { get; set; }

    public virtual DbSet<RazonLiquidacion> RazonLiquidacions { get; set; }

    public virtual DbSet<Reconocimiento> Reconocimientos { get; set; }

    public virtual DbSet<Reloj> Relojs { get; set; }

    public virtual DbSet<ReportTemplate> ReportTemplates { get; set; }

    public virtual DbSet<ReportTemplatesType> ReportTemplatesTypes { get; set; }

    public virtual DbSet<ReportTemplatesVariable> ReportTemplatesVariables { get; set; }

    public virtual DbSet<SaldoFavorIsr> SaldoFavorIsrs { get; set; }

    /// <summary>
    /// The property name differs from the entity name; the rows live in the secuencia_cfe table
    /// that is configured further down.
    /// </summary>
    public virtual DbSet<SecuenciaCfe> SecuenciaCves { get; set; }

    public virtual DbSet<SisAuditorium> SisAuditoria { get; set; }

    public virtual DbSet<SisBitacora> SisBitacoras { get; set; }

    public virtual DbSet<SisCiudade> SisCiudades { get; set; }

    public virtual DbSet<SisCodificacion> SisCodificacions { get; set; }

    public virtual DbSet<SisCompania> SisCompanias { get; set; }

    public virtual DbSet<SisConfigura> SisConfiguras { get; set; }

    public virtual DbSet<SisDenominacion> SisDenominaciones { get; set; }

    public virtual DbSet<SisLote> SisLotes { get; set; }

    /// <summary>
    /// Backed by sis_mov_cium, which is keyed by user item and company, so each user has at most
    /// one row per company.
    /// </summary>
    public virtual DbSet<SisMovCium> SisMovCia { get; set; }

    public virtual DbSet<SisMovPrg> SisMovPrgs { get; set; }

    public virtual DbSet<SisPaise> SisPaises { get; set; }

    public virtual DbSet<SisPeriodo> SisPeriodos { get; set; }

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

    public virtual DbSet<TipoEvento> TipoEventos { get; set; }

    public virtual DbSet<TiposPrestamo> TiposPrestamos { get; set; }

    public virtual DbSet<VisitaCliente> VisitaClientes { get; set; }

    public virtual DbSet<VolanteHistorial> VolanteHistorials { get; set; }

    public virtual DbSet<VoucherDetail> VoucherDetails { get; set; }

    public virtual DbSet<VoucherInvoice> VoucherInvoices { get; set; }

    /// <summary>
    /// Runs for every new context instance, before the first query. Only connection setup and
    /// naming are decided here; the shape of the model comes from OnModelCreating.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
#warning To protect potentially sensitive information in your connection string, you should move it out of source code. You can avoid scaffolding the connection string by using the Name= syntax to read it from configuration - see https://go.microsoft.com/fwlink/?linkid=2131148. For more guidance on storing connection strings, see https://go.microsoft.com/fwlink/?LinkId=723263.
    {
        // Builds the connection string at the moment the context is configured, so later changes
        // to SharedData.Connection affect contexts created afterwards. The values are inserted as
        // they are, without quoting, so each one must be free of the ';' separator. For example,
        // Host db1, Database nix, Port 5432 give Server=db1;Database=nix;...;Port=5432.
        if (!optionsBuilder.IsConfigured)
            optionsBuilder.UseNpgsql($"Server={Connection.Host};Database={Connection.Database};User id={Connection.Username};Password={Connection.Password};Port={Connection.Port}");
        // This call sits outside the if block, so snake_case naming also applies to injected
        // options. Without it, column names would follow the PascalCase property names and would
        // no longer match the existing tables.
        optionsBuilder.UseSnakeCaseNamingConvention();
    }

    /// <summary>
    /// Keys, tables and relationships. Columns are the snake_case of the property names; tables are
    /// the snake_case of the class names, except where other code names them (ClockContext,
    /// serviceEmailContext and the raw SQL of the services). The schema script in the launcher's
    /// Scripts folder is generated from this model.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // This is the only entity placed in the sis schema. The separate SisAuditorium entity maps
        // to sis_auditorium in the default schema, so the two types never share a table.
        modelBuilder.Entity<Auditorium>(entity =>
        {
            entity.ToTable("auditoria", "sis");
            // UsuarioId points at the user entity through the Usuario navigation, and the inverse
            // collection is the user's Auditoria. EF requires both sides named this way to treat
            // them as one relationship rather than two.
            entity.HasOne(d => d.Usuario).WithMany(p => p.Auditoria)
                .HasForeignKey(d => d.UsuarioId);
        });

        // No HasKey call is made here, so EF takes the key from the model class by its Id naming
        // convention or by a [Key] attribute. The same holds for every block below that only calls
        // ToTable.
        modelBuilder.Entity<AvanceSueldo>(entity =>
        {
            entity.ToTable("avance_sueldo");
        });

        modelBuilder.Entity<Capacitacione>(entity =>
        {
            entity.ToTable("capacitacione");
            // A training row hangs off a company through CiaCodigo and off a cost centre through
            // IdCentro. Both are single-column foreign keys into the principals' primary keys.
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Capacitaciones)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdCentroNavigation).WithMany(p => p.Capacitaciones)
                .HasForeignKey(d => d.IdCentro);
        });

        modelBuilder.Entity<CapacitacionesEmpleado>(entity =>
        {
            // The composite key lets an employee appear once per training. Repeating the same
            // training, company and employee code is rejected as a duplicate key.
            entity.HasKey(e => new { e.IdCapacitaciones, e.CiaCodigo, e.EmpCod });
            entity.ToTable("capacitaciones_empleado");
            entity.HasOne(d => d.IdCapacitacionesNavigation).WithMany(p => p.CapacitacionesEmpleados)
                .HasForeignKey(d => d.IdCapacitaciones);
            // Composite foreign keys pair with the principal key by position. NomEmpleado is keyed
            // (CiaCodigo, EmpCod), so a row with CiaCodigo 1 and EmpCod 250 matches employee
            // 1/250. Reordering the anonymous object would pair the columns wrongly.
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.CapacitacionesEmpleados)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<Centro>(entity =>
        {
            entity.ToTable("centro");
        });

        modelBuilder.Entity<CiaSetup>(entity =>
        {
            // The key is also the foreign key of a one-to-one relationship, so a company has at
            // most one setup row. The setup row cannot exist without its company row.
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("cia_setup");
            entity.HasOne(d => d.CiaCodigoNavigation).WithOne(p => p.CiaSetup)
                .HasForeignKey<CiaSetup>(d => d.CiaCodigo);
        });

        modelBuilder.Entity<Cntbancocentro>(entity =>
        {
            // This four-part key allows one row per company, user, centre and bank account
            // combination.
            entity.HasKey(e => new { e.CiaCodigo, e.UsuaItem, e.Numcen, e.Codban });
            entity.ToTable("cntbancocentro");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Cntbancocentros)
                .HasForeignKey(d => d.CiaCodigo);
            // The foreign key pairs by position with the principal key (CiaCodigo, Cueban), so
            // Codban here matches Cueban there even though the column names differ.
            entity.HasOne(d => d.Cntrebat).WithMany(p => p.Cntbancocentros)
                .HasForeignKey(d => new { d.CiaCodigo, d.Codban });
            entity.HasOne(d => d.UsuaItemNavigation).WithMany(p => p.Cntbancocentros)
                .HasForeignKey(d => d.UsuaItem);
        });

        modelBuilder.Entity<Cntrebat>(entity =>
        {
            // A bank account is unique within a company, and the same Cueban code may be reused by
            // another company.
            entity.HasKey(e => new { e.CiaCodigo, e.Cueban });
            entity.ToTable("cntrebat");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Cntrebats)
                .HasForeignKey(d => d.CiaCodigo);
            // Each account also links to a ledger account through the pair (CiaCodigo, Cuecue).
            // Because the pair starts with the company code, it can only reach an account in the
            // same company.
            entity.HasOne(d => d.CuecueNavigation).WithMany(p => p.Cntrebats)
                .HasForeignKey(d => new { d.CiaCodigo, d.Cuecue });
        });

        modelBuilder.Entity<Cntrecen>(entity =>
        {
            // Centres are keyed by company and Numecen. Other entities reference them with a
            // differently named column, Numcen, which pairs with Numecen by position.
            entity.HasKey(e => new { e.CiaCodigo, e.Numecen });
            entity.ToTable("cntrecen");
        });

        modelBuilder.Entity<Cntreco1>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.Numcon });
            entity.ToTable("cntreco1");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Cntreco1s)
                .HasForeignKey(d => d.CiaCodigo);
            // As with the bank-per-centre link above, Codban stands in for Cueban when matching
            // the principal key.
            entity.HasOne(d => d.Cntrebat).WithMany(p => p.Cntreco1s)
                .HasForeignKey(d => new { d.CiaCodigo, d.Codban });
        });

        modelBuilder.Entity<Cntrecue>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.Cuecue });
            entity.ToTable("cntrecue");
        });

        modelBuilder.Entity<Cntrefam>(entity =>
        {
            // The family order Ordfam is unique only within a company and transaction type.
            entity.HasKey(e => new { e.CiaCodigo, e.Tiptra, e.Ordfam });
            entity.ToTable("cntrefam");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Cntrefams)
                .HasForeignKey(d => d.CiaCodigo);
            // Tiptra pairs by position with Tiptip, the second part of the transaction-type key,
            // and the company code keeps the link within the same company.
            entity.HasOne(d => d.Cntretip).WithMany(p => p.Cntrefams)
                .HasForeignKey(d => new { d.CiaCodigo, d.Tiptra });
        });

        modelBuilder.Entity<Cntreite>(entity =>
        {
            // Keyed by a single serial, so the company code here is only a foreign key. Nothing
            // stops two rows with the same business values.
            entity.HasKey(e => e.CntSerial);
            entity.ToTable("cntreite");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Cntreites)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<Cntretip>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.Tiptip });
            entity.ToTable("cntretip");
        });

        modelBuilder.Entity<Cntretra>(entity =>
        {
            // A transaction is identified by period, lot, type and document within the company.
            // Inserting the same five values twice fails as a duplicate key.
            entity.HasKey(e => new { e.CiaCodigo, e.Pertra, e.Lottra, e.Tiptra, e.Doctra });
            entity.ToTable("cntretra");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Cntretras)
                .HasForeignKey(d => d.CiaCodigo);
            // The transaction type is matched by (CiaCodigo, Tiptra) against the type key
            // (CiaCodigo, Tiptip), the same pairing the family entity uses.
            entity.HasOne(d => d.Cntretip).WithMany(p => p.Cntretras)
                .HasForeignKey(d => new { d.CiaCodigo, d.Tiptra });
        });

        modelBuilder.Entity<Cntsolite>(entity =>
        {
            // Keyed by its own id, with no relationship configured here.
            entity.HasKey(e => e.IdCntsolite);
            entity.ToTable("cntsolite");
        });

        modelBuilder.Entity<Cntsoltip>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.Tiptip });
            entity.ToTable("cntsoltip");
        });

        // No key is given here, so it comes from the class by convention or attribute, and no
        // foreign key is declared.
        modelBuilder.Entity<Cntsoltra>(entity =>
        {
            entity.ToTable("cntsoltra");
        });

        modelBuilder.Entity<Comisione>(entity =>
        {
            // A commission row joins three things: the payroll header, the entity behind Id, and
            // the employee.
            entity.HasKey(e => e.IdComision);
            entity.ToTable("comisione");
            // The three columns pair by position with the Encabezado key (CiaCodigo, Id,
            // TipoSecuencia). For example, 1/7/3 points at header 1/7/3.
            entity.HasOne(d => d.Encabezado).WithMany(p => p.Comisiones)
                .HasForeignKey(d => new { d.CiaCodigo, d.Id, d.TipoSecuencia });
            // The Id column also feeds a second, single-column relationship, so one stored value
            // satisfies both foreign keys at once.
            entity.HasOne(d => d.IdNavigation).WithMany(p => p.Comisiones)
                .HasForeignKey(d => d.Id);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.Comisiones)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<ConfiguracionCyvinixRoute>(entity =>
        {
            // Keyed by the company code alone, with no relationship declared, so there is one
            // route configuration per company value.
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("configuracion_cyvinix_route");
        });

        modelBuilder.Entity<Configuracione>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("configuracione");
            // Ignore removes these two properties from the model. They get no column and no
            // relationship, and EF neither loads nor saves them, so they hold only what code sets
            // in memory.
            entity.Ignore(e => e.Cntretip);
            entity.Ignore(e => e.Cntsoltip);
            // This foreign key matches a two-column principal key that starts with the company
            // code. The vacation account must therefore belong to the same company as the
            // configuration row.
            entity.HasOne(d => d.CuentaContableVacacionesNavigation).WithMany(p => p.Configuraciones)
                .HasForeignKey(d => new { d.CiaCodigo, d.CuentaContableVacaciones });
            // Every Tipo*Navigation below needs its own named inverse collection. Without distinct
            // pairs, EF could not tell which relationship each navigation belongs to when several
            // point at the same principal type.
            entity.HasOne(d => d.TipoDescuentoInfotedNavigation).WithMany(p => p.ConfiguracioneTipoDescuentoInfotedNavigations)
                .HasForeignKey(d => d.TipoDescuentoInfoted);
            entity.HasOne(d => d.TipoDescuentoLicenciaHospNavigation).WithMany(p => p.ConfiguracioneTipoDescuentoLicenciaHospNavigations)
                .HasForeignKey(d => d.TipoDescuentoLicenciaHosp);
            entity.HasOne(d => d.TipoDescuentoSeguroSocialNavigation).WithMany(p => p.ConfiguracioneTipoDescuentoSeguroSocialNavigations)
                .HasForeignKey(d => d.TipoDescuentoSeguroSocial);
            entity.HasOne(d => d.TipoIngresoBonificacionNavigation).WithMany(p => p.ConfiguracioneTipoIngresoBonificacionNavigations)
                .HasForeignKey(d => d.TipoIngresoBonificacion);
            entity.HasOne(d => d.TipoIngresoComisionNavigation).WithMany(p => p.ConfiguracioneTipoIngresoComisionNavigations)
                .HasForeignKey(d => d.TipoIngresoComision);
            entity.HasOne(d => d.TipoIngresoDiasFeriadosNavigation).WithMany(p => p.ConfiguracioneTipoIngresoDiasFeriadosNavigations)
                .HasForeignKey(d => d.TipoIngresoDiasFeriados);
            entity.HasOne(d => d.TipoIngresoHorasDobleNavigation).WithMany(p => p.ConfiguracioneTipoIngresoHorasDobleNavigations)
                .HasForeignKey(d => d.TipoIngresoHorasDoble);
            entity.HasOne(d => d.TipoIngresoHorasExtrasNavigation).WithMany(p => p.ConfiguracioneTipoIngresoHorasExtrasNavigations)
                .HasForeignKey(d => d.TipoIngresoHorasExtras);
            entity.HasOne(d => d.TipoIngresoHorasNocturnasNavigation).WithMany(p => p.ConfiguracioneTipoIngresoHorasNocturnasNavigations)
                .HasForeignKey(d => d.TipoIngresoHorasNocturnas);
            entity.HasOne(d => d.TipoIngresoHorasNormalesNavigation).WithMany(p => p.ConfiguracioneTipoIngresoHorasNormalesNavigations)
                .HasForeignKey(d => d.TipoIngresoHorasNormales);
            entity.HasOne(d => d.TipoNominaNavigation).WithMany(p => p.ConfiguracioneTipoNominaNavigations)
                .HasForeignKey(d => d.TipoNomina);
            entity.HasOne(d => d.TipoNominaBonificacionNavigation).WithMany(p => p.ConfiguracioneTipoNominaBonificacionNavigations)
                .HasForeignKey(d => d.TipoNominaBonificacion);
        });

        // Banks are keyed per company, so the same BancCodigo can exist once under each company.
        modelBuilder.Entity<CxcBanco>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.BancCodigo });
            entity.ToTable("cxc_banco");
        });

        modelBuilder.Entity<CxcCliente>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.ClieCodigo });
            entity.ToTable("cxc_cliente");
        });

        modelBuilder.Entity<CxcCobradore>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.CobrCodigo });
            entity.ToTable("cxc_cobradore");
        });

        modelBuilder.Entity<CxcConfiguracione>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("cxc_configuracione");
            entity.HasOne(d => d.CiaCodigoNavigation).WithOne(p => p.CxcConfiguracione)
                .HasForeignKey<CxcConfiguracione>(d => d.CiaCodigo);
        });

        modelBuilder.Entity<CxcFactura>(entity =>
        {
            // An invoice is identified by type, code and promissory-note number within the
            // company. Different FactPagare values let one invoice code carry several rows.
            entity.HasKey(e => new { e.CiaCodigo, e.FactTipo, e.FactCodigo, e.FactPagare });
            entity.ToTable("cxc_factura");
            // MovSecuencia is the foreign key to the movement behind MovSecuenciaNavigation, whose
            // inverse collection is CxcFacturas.
            entity.HasOne(d => d.MovSecuenciaNavigation).WithMany(p => p.CxcFacturas)
                .HasForeignKey(d => d.MovSecuencia);
        });

        modelBuilder.Entity<CxcMovHead>(entity =>
        {
            // Movement headers are keyed per company, transaction type and code.
            entity.HasKey(e => new { e.CiaCodigo, e.MovTransaccion, e.MovCodigo });
            entity.ToTable("cxc_mov_head");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.CxcMovHeads)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<CxcMovItem>(entity =>
        {
            // A keyless entity can be queried, but EF does not track it and SaveChanges cannot
            // insert, update or delete it. Writes to cxc_mov_item have to go through SQL.
            entity.HasNoKey();
            entity.ToTable("cxc_mov_item");
        });

        modelBuilder.Entity<CxcRelacionCobro>(entity =>
        {
            entity.HasKey(e => e.Codigo);
            entity.ToTable("cxc_relacion_cobro");
        });

        modelBuilder.Entity<CxcRepartidore>(entity =>
        {
            entity.ToTable("cxc_repartidore");
        });

        modelBuilder.Entity<CxcRuta>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.RutaCodigo });
            entity.ToTable("cxc_ruta");
        });

        modelBuilder.Entity<CxcSecuencia>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("cxc_secuencia");
            // Because the key is also the foreign key, a company still has at most one sequence
            // row, even though the navigation is declared as a collection.
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.CxcSecuencia)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<CxcTiposDocumento>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.TdocCodigo });
            entity.ToTable("cxc_tipos_documento");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.CxcTiposDocumentos)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<CxcVendedore>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.VendCodigo });
            entity.ToTable("cxc_vendedore");
        });

        modelBuilder.Entity<DeliveryInvoice>(entity =>
        {
            entity.ToTable("delivery_invoice");
        });

        modelBuilder.Entity<DescuentoSeguro>(entity =>
        {
            entity.ToTable("descuento_seguro");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.DescuentoSeguros)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.DescuentoSeguros)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<DescuentosRecurrente>(entity =>
        {
            // A recurring discount of one type occurs once per employee and payroll type. Adding
            // the same combination again fails as a duplicate key.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.TipoNominaId, e.TipoDescuentoId });
            entity.ToTable("descuentos_recurrente");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.DescuentosRecurrentes)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.DescuentosRecurrentes)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            // TipoDescuentoId points at the discount type, whose key is IdTipo as configured in
            // the TiposDescuento block.
            entity.HasOne(d => d.TipoDescuento).WithMany(p => p.DescuentosRecurrentes)
                .HasForeignKey(d => d.TipoDescuentoId);
        });

        modelBuilder.Entity<DetailDeliveryInvoice>(entity =>
        {
            // Detail lines are keyed by movement code and item serial.
            entity.HasKey(e => new { e.MovCodigo, e.ItemSerial });
            entity.ToTable("detail_delivery_invoice");
            entity.HasOne(d => d.IdUnidadNavigation).WithMany(p => p.DetailDeliveryInvoices)
                .HasForeignKey(d => d.IdUnidad);
            // HasPrincipalKey points this foreign key at the principal's UniqueId instead of its
            // primary key. EF then makes UniqueId an alternate key, which requires UniqueId to be
            // unique and non-null in that table.
            entity.HasOne(d => d.Unique).WithMany(p => p.DetailDeliveryInvoices)
                .HasPrincipalKey(p => p.UniqueId).HasForeignKey(d => d.UniqueId);
        });

        modelBuilder.Entity<Detalle>(entity =>
        {
            // One payroll detail row per employee, per payroll type and sequence, within a
            // company.
            entity.HasKey(e => new { e.CiaCodigo, e.TipoNominaId, e.TipoNominaSecuencia, e.EmpCod });
            entity.ToTable("detalle", "nom");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Detalles)
                .HasForeignKey(d => d.CiaCodigo);
            // Matched by position against the Encabezado key (CiaCodigo, Id, TipoSecuencia), so
            // TipoNominaId is the header Id and TipoNominaSecuencia is its sequence. A row
            // 1/3/12/250 belongs to header 1/3/12 and employee 1/250.
            entity.HasOne(d => d.Encabezado).WithMany(p => p.Detalles)
                .HasForeignKey(d => new { d.CiaCodigo, d.TipoNominaId, d.TipoNominaSecuencia });
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.Detalles)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            // The same TipoNominaId column also serves as a single-column foreign key to the
            // payroll type.
            entity.HasOne(d => d.TipoNomina).WithMany(p => p.Detalles)
                .HasForeignKey(d => d.TipoNominaId);
        });

        modelBuilder.Entity<DetalleSaldoFavor>(entity =>
        {
            // Keyed by Indice, so one employee may have many balance-detail rows.
            entity.HasKey(e => e.Indice);
            entity.ToTable("detalle_saldo_favor");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.DetalleSaldoFavors)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<DevolucionDetalle>(entity =>
        {
            entity.HasKey(e => e.IdDetalle);
            entity.ToTable("devolucion_detalle");
            entity.HasOne(d => d.IdUnidadNavigation).WithMany(p => p.DevolucionDetalles)
                .HasForeignKey(d => d.IdUnidad);
            entity.HasOne(d => d.RecnoNavigation).WithMany(p => p.DevolucionDetalles)
                .HasForeignKey(d => d.Recno);
            // Like the delivery detail above, this relationship targets the principal's UniqueId
            // alternate key rather than its primary key.
            entity.HasOne(d => d.Unique).WithMany(p => p.DevolucionDetalles)
                .HasPrincipalKey(p => p.UniqueId).HasForeignKey(d => d.UniqueId);
        });

        modelBuilder.Entity<Devolucione>(entity =>
        {
            entity.ToTable("devolucione");
            // Returns reference a document sequence and a settlement through two separate
            // single-column foreign keys.
            entity.HasOne(d => d.DocSecuenciaNavigation).WithMany(p => p.Devoluciones)
                .HasForeignKey(d => d.DocSecuencia);
            entity.HasOne(d => d.IdLiquidacionNavigation).WithMany(p => p.Devoluciones)
                .HasForeignKey(d => d.IdLiquidacion);
        });

        modelBuilder.Entity<DiasFestivo>(entity =>
        {
            entity.ToTable("dias_festivo");
        });

        modelBuilder.Entity<EmpDiaLibre>(entity =>
        {
            // An employee can mark each Dia value at most once as a day off.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.Dia });
            entity.ToTable("emp_dia_libre");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.EmpDiaLibres)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<EmpHorario>(entity =>
        {
            entity.ToTable("emp_horarios");
        });

        modelBuilder.Entity<EmpHorariosDetalle>(entity =>
        {
            // A schedule holds one detail row per EmpDias value.
            entity.HasKey(e => new { e.IdHorario, e.EmpDias });
            entity.ToTable("emp_horarios_detalles");
            entity.HasOne(d => d.IdHorarioNavigation).WithMany(p => p.EmpHorariosDetalles)
                .HasForeignKey(d => d.IdHorario);
        });

        modelBuilder.Entity<Encabezado>(entity =>
        {
            // Header keys combine the company, Id and sequence type. Detail, commission and other
            // rows must repeat all three values in the same order to reach a header.
            entity.HasKey(e => new { e.CiaCodigo, e.Id, e.TipoSecuencia });
            entity.ToTable("encabezado", "nom");
            // The Id that is part of the key is also a foreign key of its own, so a header row
            // needs a matching row behind IdNavigation.
            entity.HasOne(d => d.IdNavigation).WithMany(p => p.Encabezados)
                .HasForeignKey(d => d.Id);
        });

        modelBuilder.Entity<FacturasNomina>(entity =>
        {
            entity.ToTable("facturas_nomina");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.FacturasNominas)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.FacturasNominas)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            entity.HasOne(d => d.TipoNomina).WithMany(p => p.FacturasNominas)
                .HasForeignKey(d => d.TipoNominaId);
        });

        modelBuilder.Entity<HSecuenciancf>(entity =>
        {
            entity.ToTable("h_secuenciancf");
        });

        modelBuilder.Entity<IngresosRecurrente>(entity =>
        {
            // Recurring income uses a surrogate key, unlike the recurring discounts above, so the
            // same employee and income type may repeat.
            entity.HasKey(e => e.RecurrenciaId);
            entity.ToTable("ingresos_recurrente");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.IngresosRecurrentes)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.IngresosRecurrentes)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            entity.HasOne(d => d.TipoIngreso).WithMany(p => p.IngresosRecurrentes)
                .HasForeignKey(d => d.TipoIngresoId);
        });

        modelBuilder.Entity<InvAlmacene>(entity =>
        {
            entity.ToTable("inv_almacene");
        });

        modelBuilder.Entity<InvCaja>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.CajaCod });
            entity.ToTable("inv_caja");
            // Cash registers are keyed per company, so CajaCod values restart for each company.
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.InvCajas)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<InvCajero>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.CajeCodigo });
            entity.ToTable("inv_cajero");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.InvCajeros)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<InvCuadre>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.CuadCodigo });
            entity.ToTable("inv_cuadre");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.InvCuadres)
                .HasForeignKey(d => d.CiaCodigo);
            // The (CiaCodigo, Numcen) pair pairs by position with the centre key (CiaCodigo,
            // Numecen).
            entity.HasOne(d => d.Cntrecen).WithMany(p => p.InvCuadres)
                .HasForeignKey(d => new { d.CiaCodigo, d.Numcen });
            entity.HasOne(d => d.InvCajero).WithMany(p => p.InvCuadres)
                .HasForeignKey(d => new { d.CiaCodigo, d.CajeCodigo });
        });

        modelBuilder.Entity<InvMovHead>(entity =>
        {
            // The two movement tables are mapped as separate entities with the same key shape,
            // MovSecuencia. A row in one has no declared link to a row in the other.
            entity.HasKey(e => e.MovSecuencia);
            entity.ToTable("inv_mov_head");
        });

        modelBuilder.Entity<InvMovHeadx>(entity =>
        {
            entity.HasKey(e => e.MovSecuencia);
            entity.ToTable("inv_mov_headx");
        });

        modelBuilder.Entity<InvMovItem>(entity =>
        {
            entity.HasKey(e => e.ItemSerial);
            entity.ToTable("inv_mov_item");
            // WithMany() with no argument gives the principals no inverse collection. Items can
            // reach their header, unit and product, but those entities cannot navigate back to
            // items.
            entity.HasOne(d => d.MovSecuenciaNavigation).WithMany()
                .HasForeignKey(d => d.MovSecuencia);
            entity.HasOne(d => d.IdUnidadNavigation).WithMany()
                .HasForeignKey(d => d.IdUnidad);
            entity.HasOne(d => d.RecnoNavigation).WithMany()
                .HasForeignKey(d => d.Recno);
        });

        modelBuilder.Entity<InvProducto>(entity =>
        {
            // Products are keyed by Recno. Items, returns and other rows link to a product through
            // their Recno foreign keys.
            entity.HasKey(e => e.Recno);
            entity.ToTable("inv_producto");
            entity.HasOne(d => d.IdUnidadNavigation).WithMany(p => p.InvProductos)
                .HasForeignKey(d => d.IdUnidad);
        });

        modelBuilder.Entity<InvSetgeneral>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("inv_setgeneral");
            // A company has at most one general inventory settings row, since the key is the
            // foreign key.
            entity.HasOne(d => d.CiaCodigoNavigation).WithOne(p => p.InvSetgeneral)
                .HasForeignKey<InvSetgeneral>(d => d.CiaCodigo);
        });

        modelBuilder.Entity<InvUnidade>(entity =>
        {
            entity.HasKey(e => e.IdUnidad);
            entity.ToTable("inv_unidade");
        });

        modelBuilder.Entity<InvUnidadest>(entity =>
        {
            // This is keyless and read-only through EF, like cxc_mov_item.
            entity.HasNoKey();
            entity.ToTable("inv_unidadest");
        });

        modelBuilder.Entity<Liquidacion>(entity =>
        {
            entity.ToTable("liquidacion");
            entity.HasOne(d => d.CxcRelacionCobro).WithMany(p => p.Liquidacions)
                .HasForeignKey(d => d.CxcRelacionCobroId);
            // The route foreign key starts with the company code, so a settlement can only
            // reference a route of its own company.
            entity.HasOne(d => d.RutaCodigoNavigation).WithMany(p => p.Liquidacions)
                .HasForeignKey(d => new { d.CiaCodigo, d.RutaCodigo });
        });

        modelBuilder.Entity<LiquidacionDetalle>(entity =>
        {
            entity.ToTable("liquidacion_detalle");
            entity.HasOne(d => d.IdLiquidacionNavigation).WithMany(p => p.LiquidacionDetalles)
                .HasForeignKey(d => d.IdLiquidacion);
        });

        modelBuilder.Entity<Modulo>(entity =>
        {
            entity.ToTable("modulo");
        });

        modelBuilder.Entity<Motivo>(entity =>
        {
            entity.ToTable("motivo");
        });

        modelBuilder.Entity<NomActivacion>(entity =>
        {
            entity.ToTable("nom_activacion");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomActivacions)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<NomAdmFondosp>(entity =>
        {
            entity.HasKey(e => e.AdmFondosId);
            entity.ToTable("nom_adm_fondosp");
        });

        modelBuilder.Entity<NomAdmRiesgo>(entity =>
        {
            entity.HasKey(e => e.AdmRiesgoId);
            entity.ToTable("nom_adm_riesgo");
        });

        modelBuilder.Entity<NomAfp>(entity =>
        {
            entity.HasKey(e => e.AfpCodigo);
            entity.ToTable("nom_afp");
        });

        modelBuilder.Entity<NomBonificacion>(entity =>
        {
            // Bonuses are keyed by year, so an employee has at most one bonus row for each Ano.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.Ano });
            entity.ToTable("nom_bonificacion");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomBonificacions)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomCargo>(entity =>
        {
            entity.HasKey(e => e.CargoId);
            entity.ToTable("nom_cargo");
        });

        modelBuilder.Entity<NomConfLiquidacionInfo>(entity =>
        {
            entity.ToTable("nom_conf_liquidacion_info");
            entity.HasOne(d => d.Ciudad).WithMany(p => p.NomConfLiquidacionInfos)
                .HasForeignKey(d => d.CiudadId);
            entity.HasOne(d => d.Nacionalidad).WithMany(p => p.NomConfLiquidacionInfos)
                .HasForeignKey(d => d.NacionalidadId);
        });

        modelBuilder.Entity<NomConfarchbanco>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.BancCodigo });
            entity.ToTable("nom_confarchbanco");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomConfarchbancos)
                .HasForeignKey(d => d.CiaCodigo);
            // The key (CiaCodigo, BancCodigo) equals the foreign key to the bank, so each bank has
            // at most one file configuration even though the inverse side is a collection.
            entity.HasOne(d => d.CxcBanco).WithMany(p => p.NomConfarchbancos)
                .HasForeignKey(d => new { d.CiaCodigo, d.BancCodigo });
        });

        modelBuilder.Entity<NomDepartamento>(entity =>
        {
            entity.ToTable("nom_departamentos");
        });

        modelBuilder.Entity<NomDiasLaborable>(entity =>
        {
            entity.ToTable("nom_dias_laborable");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomDiasLaborables)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<NomEmpAmonestacione>(entity =>
        {
            entity.HasKey(e => e.IdAmonestacion);
            entity.ToTable("nom_emp_amonestacione");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomEmpAmonestaciones)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdTipoAmonestacionNavigation).WithMany(p => p.NomEmpAmonestaciones)
                .HasForeignKey(d => d.IdTipoAmonestacion);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmpAmonestaciones)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomEmpAusencia>(entity =>
        {
            entity.HasKey(e => e.IdAusencia);
            entity.ToTable("nom_emp_ausencia");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomEmpAusencia)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdTipoAusenciaNavigation).WithMany(p => p.NomEmpAusencia)
                .HasForeignKey(d => d.IdTipoAusencia);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmpAusencia)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomEmpSancione>(entity =>
        {
            entity.HasKey(e => e.IdSancion);
            entity.ToTable("nom_emp_sancione");
            entity.HasOne(d => d.IdTipoSancionNavigation).WithMany(p => p.NomEmpSanciones)
                .HasForeignKey(d => d.IdTipoSancion);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmpSanciones)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomEmpleado>(entity =>
        {
            // The employee key is the pair (CiaCodigo, EmpCod). Every employee foreign key in this
            // model lists those two columns in that order.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod });
            entity.ToTable("nom_empleado");
            // Each lookup below is a single-column foreign key, so an employee's city, province,
            // country and sector are stored independently. Nothing here requires them to agree
            // with the sisCiudade, sisProvincium and sisSector chain.
            entity.HasOne(d => d.Cargo).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.CargoId);
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdCiudadNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.IdCiudad);
            entity.HasOne(d => d.IdHorarioNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.IdHorario);
            entity.HasOne(d => d.IdPaisNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.IdPais);
            entity.HasOne(d => d.IdProvinciaNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.IdProvincia);
            entity.HasOne(d => d.IdSectorNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.IdSector);
            entity.HasOne(d => d.IdTipoIdentificacionNavigation).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.IdTipoIdentificacion);
            entity.HasOne(d => d.Nacionalidad).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.NacionalidadId);
            entity.HasOne(d => d.Nivel).WithMany(p => p.NomEmpleados)
                .HasForeignKey(d => d.NivelId);
        });

        modelBuilder.Entity<NomEmpleadoEmpHorario>(entity =>
        {
            // An employee can be linked to a given schedule at most once, and one employee may
            // have several schedules.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.IdHorario });
            entity.ToTable("nom_empleado_emp_horario");
            entity.HasOne(d => d.IdHorarioNavigation).WithMany(p => p.NomEmpleadoEmpHorarios)
                .HasForeignKey(d => d.IdHorario);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmpleadoEmpHorarios)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomEmpleadoPoncheLocalizacion>(entity =>
        {
            // An employee can be assigned to a given punch location at most once.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.LocationId });
            entity.ToTable("nom_empleado_ponche_localizacion");
            entity.HasOne(d => d.Location).WithMany(p => p.NomEmpleadoPoncheLocalizacions)
                .HasForeignKey(d => d.LocationId);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmpleadoPoncheLocalizacions)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomEmppermiso>(entity =>
        {
            entity.HasKey(e => e.IdPermiso);
            entity.ToTable("nom_emppermiso");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomEmppermisos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdTipopermisoNavigation).WithMany(p => p.NomEmppermisos)
                .HasForeignKey(d => d.IdTipopermiso);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmppermisos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomEmpsueldo>(entity =>
        {
            entity.ToTable("nom_empsueldo");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomEmpsueldos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomEmpsueldos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomFamiliare>(entity =>
        {
            // Keyed by the employee pair and given no relationship here, so there is one family
            // row per employee code, with no foreign key back to the employee.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod });
            entity.ToTable("nom_familiare");
        });

        modelBuilder.Entity<NomHorasDoble>(entity =>
        {
            entity.ToTable("nom_horas_doble");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomHorasDobles)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomHorasExtra>(entity =>
        {
            entity.ToTable("nom_horas_extra");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomHorasExtras)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomHorasFeriada>(entity =>
        {
            entity.ToTable("nom_horas_feriada");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomHorasFeriada)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomHorasNocturna>(entity =>
        {
            entity.ToTable("nom_horas_nocturna");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomHorasNocturnas)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomHorasNormale>(entity =>
        {
            entity.ToTable("nom_horas_normale");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomHorasNormales)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomLicenciasMedica>(entity =>
        {
            entity.HasKey(e => e.IdLicencia);
            entity.ToTable("nom_licencias_medica");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomLicenciasMedicas)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdTipoLicenciaNavigation).WithMany(p => p.NomLicenciasMedicas)
                .HasForeignKey(d => d.IdTipoLicencia);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomLicenciasMedicas)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomLicenciasMedicasAnexo>(entity =>
        {
            entity.HasKey(e => e.IdAnexo);
            entity.ToTable("nom_licencias_medicas_anexo");
            entity.HasOne(d => d.IdLicenciaNavigation).WithMany(p => p.NomLicenciasMedicasAnexos)
                .HasForeignKey(d => d.IdLicencia);
        });

        modelBuilder.Entity<NomLiquidacion>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod });
            entity.ToTable("nom_liquidacion");
            // The one-to-one foreign key is the whole key, so an employee has at most one
            // settlement row.
            entity.HasOne(d => d.NomEmpleado).WithOne(p => p.NomLiquidacion)
                .HasForeignKey<NomLiquidacion>(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomNacionalidade>(entity =>
        {
            entity.HasKey(e => e.NacionalidadId);
            entity.ToTable("nom_nacionalidade");
        });

        modelBuilder.Entity<NomNivelesAcademico>(entity =>
        {
            entity.HasKey(e => e.NivelId);
            entity.ToTable("nom_niveles_academico");
        });

        modelBuilder.Entity<NomPonch>(entity =>
        {
            // An employee can have one punch per PonFecha value. A second punch with the same
            // value fails as a duplicate key.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.PonFecha });
            entity.ToTable("nom_ponch");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomPonches)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomPonches)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomPonchesReloj>(entity =>
        {
            // Clock punches have the same key shape but no relationship, so a punch can exist for
            // an employee code that has no employee row.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.FechaPonche });
            entity.ToTable("nom_ponches_reloj");
        });

        modelBuilder.Entity<NomPonchex>(entity =>
        {
            // Adding Hora to the key allows several punches per employee on the same Fecha.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.Fecha, e.Hora });
            entity.ToTable("nom_ponchex");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomPonchexes)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            // IdHorario links each punch to a schedule separately from the employee's own schedule
            // columns.
            entity.HasOne(d => d.IdHorarioNavigation).WithMany(p => p.NomPonchexes)
                .HasForeignKey(d => d.IdHorario);
        });

        modelBuilder.Entity<NomPrestamo>(entity =>
        {
            entity.HasKey(e => e.PrestamoId);
            entity.ToTable("nom_prestamo");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomPrestamos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomPrestamos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            entity.HasOne(d => d.TipoPrestamo).WithMany(p => p.NomPrestamos)
                .HasForeignKey(d => d.TipoPrestamoId);
        });

        modelBuilder.Entity<NomRegalium>(entity =>
        {
            // Like bonuses, these are limited to one row per employee per Ano.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod, e.Ano });
            entity.ToTable("nom_regalium");
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomRegalia)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomSaldoFavor>(entity =>
        {
            // The key includes Ano, but the relationship below is one-to-one.
            entity.HasKey(e => new { e.CiaCodigo, e.Ano, e.EmpCod });
            entity.ToTable("nom_saldo_favor");
            // For a one-to-one relationship, EF makes (CiaCodigo, EmpCod) unique, so each employee
            // can hold only one row here whatever its Ano.
            entity.HasOne(d => d.NomEmpleado).WithOne(p => p.NomSaldoFavor)
                .HasForeignKey<NomSaldoFavor>(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomSecuencia>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("nom_secuencia");
            // One sequence row per company, enforced because the key is the foreign key.
            entity.HasOne(d => d.CiaCodigoNavigation).WithOne(p => p.NomSecuencia)
                .HasForeignKey<NomSecuencia>(d => d.CiaCodigo);
        });

        modelBuilder.Entity<NomSolicitudVacacione>(entity =>
        {
            entity.HasKey(e => e.SolVacaId);
            entity.ToTable("nom_solicitud_vacacione");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomSolicitudVacaciones)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomSolicitudVacaciones)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<NomTablaisr>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.Codigo });
            entity.ToTable("nom_tablaisr");
        });

        modelBuilder.Entity<NomTipoAmonestacion>(entity =>
        {
            entity.HasKey(e => e.IdTipoAmonestacion);
            entity.ToTable("nom_tipo_amonestacion");
        });

        modelBuilder.Entity<NomTipoAusencia>(entity =>
        {
            entity.HasKey(e => e.IdTipoAusencia);
            entity.ToTable("nom_tipo_ausencia");
        });

        modelBuilder.Entity<NomTipoSancione>(entity =>
        {
            entity.HasKey(e => e.IdTipoSancion);
            entity.ToTable("nom_tipo_sancione");
        });

        modelBuilder.Entity<NomTipoSangre>(entity =>
        {
            entity.HasKey(e => e.IdSangre);
            entity.ToTable("nom_tipo_sangre");
        });

        modelBuilder.Entity<NomTiposLicenciasMedica>(entity =>
        {
            entity.HasKey(e => e.IdTipoLicencia);
            entity.ToTable("nom_tipos_licencias_medica");
        });

        modelBuilder.Entity<NomTippermiso>(entity =>
        {
            entity.HasKey(e => e.IdTipopermiso);
            entity.ToTable("nom_tippermiso");
        });

        modelBuilder.Entity<NomVacacione>(entity =>
        {
            entity.HasKey(e => e.IdVacaciones);
            entity.ToTable("nom_vacacione");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.NomVacaciones)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.NomVacaciones)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            // A vacation can point back to the request it came from through SolVacaId.
            entity.HasOne(d => d.SolVaca).WithMany(p => p.NomVacaciones)
                .HasForeignKey(d => d.SolVacaId);
        });

        modelBuilder.Entity<NominaNotificacionHistorial>(entity =>
        {
            // This is one of five tables placed in the nom schema. The others here stay in the
            // connection's default schema.
            entity.ToTable("nomina_notificacion_historial", "nom");
        });

        modelBuilder.Entity<OtrosDescuento>(entity =>
        {
            // Keyed by a serial, so an employee can carry several other discounts of the same
            // type.
            entity.HasKey(e => e.Serial);
            entity.ToTable("otros_descuento");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.OtrosDescuentos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.OtrosDescuentos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            entity.HasOne(d => d.Tipo).WithMany(p => p.OtrosDescuentos)
                .HasForeignKey(d => d.TipoId);
        });

        modelBuilder.Entity<OtrosIngreso>(entity =>
        {
            entity.HasKey(e => e.Serial);
            entity.ToTable("otros_ingreso");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.OtrosIngresos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.OtrosIngresos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
            entity.HasOne(d => d.Tipo).WithMany(p => p.OtrosIngresos)
                .HasForeignKey(d => d.TipoId);
        });

        modelBuilder.Entity<Pantalla>(entity =>
        {
            entity.ToTable("pantalla");
            // A screen points to its module and submodule separately through two single-column
            // foreign keys.
            entity.HasOne(d => d.IdModuloNavigation).WithMany(p => p.Pantallas)
                .HasForeignKey(d => d.IdModulo);
            entity.HasOne(d => d.IdSubModuloNavigation).WithMany(p => p.Pantallas)
                .HasForeignKey(d => d.IdSubModulo);
        });

        modelBuilder.Entity<PermisosUsuario>(entity =>
        {
            // This allows one permission row per user, company and screen.
            entity.HasKey(e => new { e.IdUsuario, e.CiaCodigo, e.IdPantalla });
            entity.ToTable("permisos_usuario");
            entity.HasOne(d => d.IdPantallaNavigation).WithMany(p => p.PermisosUsuarios)
                .HasForeignKey(d => d.IdPantalla);
            entity.HasOne(d => d.IdUsuarioNavigation).WithMany(p => p.PermisosUsuarios)
                .HasForeignKey(d => d.IdUsuario);
        });

        modelBuilder.Entity<PoncheLocalizacion>(entity =>
        {
            entity.HasKey(e => e.LocationId);
            entity.ToTable("ponche_localizacion");
        });

        modelBuilder.Entity<PrestamosNomina>(entity =>
        {
            entity.ToTable("prestamos_nomina");
        });

        modelBuilder.Entity<PrestamosPago>(entity =>
        {
            entity.HasKey(e => e.PagoId);
            entity.ToTable("prestamos_pago");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.PrestamosPagos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.PrestamosPagos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<ProductAuditDetail>(entity =>
        {
            entity.ToTable("product_audit_detail");
        });

        modelBuilder.Entity<ProductAuditHead>(entity =>
        {
            entity.ToTable("product_audit_head");
            // An audit header records its delivery person through IdRepartidor.
            entity.HasOne(d => d.IdRepartidorNavigation).WithMany(p => p.ProductAuditHeads)
                .HasForeignKey(d => d.IdRepartidor);
        });

        modelBuilder.Entity<RazonLiquidacion>(entity =>
        {
            entity.ToTable("razon_liquidacion");
        });

        modelBuilder.Entity<Reconocimiento>(entity =>
        {
            entity.ToTable("reconocimiento");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.Reconocimientos)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdMotivoNavigation).WithMany(p => p.Reconocimientos)
                .HasForeignKey(d => d.IdMotivo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.Reconocimientos)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<Reloj>(entity =>
        {
            entity.ToTable("reloj");
        });

        modelBuilder.Entity<ReportTemplate>(entity =>
        {
            entity.ToTable("report_template");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.ReportTemplates)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdTypeNavigation).WithMany(p => p.ReportTemplates)
                .HasForeignKey(d => d.IdType);
        });

        modelBuilder.Entity<ReportTemplatesType>(entity =>
        {
            entity.ToTable("report_templates_type");
        });

        modelBuilder.Entity<ReportTemplatesVariable>(entity =>
        {
            entity.ToTable("report_templates_variable");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.ReportTemplatesVariables)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<SaldoFavorIsr>(entity =>
        {
            // Keyed by its own id, so an employee can have several ISR balance rows.
            entity.HasKey(e => e.IdIsrSaldoFavor);
            entity.ToTable("saldo_favor_isr");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SaldoFavorIsrs)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.SaldoFavorIsrs)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod });
        });

        modelBuilder.Entity<SecuenciaCfe>(entity =>
        {
            entity.ToTable("secuencia_cfe");
        });

        modelBuilder.Entity<SisAuditorium>(entity =>
        {
            entity.ToTable("sis_auditorium");
        });

        modelBuilder.Entity<SisBitacora>(entity =>
        {
            entity.ToTable("sis_bitacora");
        });

        modelBuilder.Entity<SisCiudade>(entity =>
        {
            entity.HasKey(e => e.IdCiudad);
            entity.ToTable("sis_ciudade");
            // A city belongs to a province through IdProvincia, and the SisProvincium navigation
            // is named after the entity type.
            entity.HasOne(d => d.SisProvincium).WithMany(p => p.SisCiudades)
                .HasForeignKey(d => d.IdProvincia);
        });

        modelBuilder.Entity<SisCodificacion>(entity =>
        {
            entity.ToTable("sis_codificacion");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisCodificacions)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<SisCompania>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("sis_compania");
        });

        modelBuilder.Entity<SisConfigura>(entity =>
        {
            entity.HasKey(e => e.CiaCodigo);
            entity.ToTable("sis_configura");
            // The key is the foreign key, so each company has at most one row despite the
            // collection inverse.
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisConfiguras)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<SisDenominacion>(entity =>
        {
            entity.HasKey(e => e.Codigo);
            entity.ToTable("sis_denominacion");
        });

        modelBuilder.Entity<SisLote>(entity =>
        {
            // A lot number is unique within a company and period.
            entity.HasKey(e => new { e.CiaCodigo, e.Numper, e.Numlot });
            entity.ToTable("sis_lote");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisLotes)
                .HasForeignKey(d => d.CiaCodigo);
            // The lot's period is found by (CiaCodigo, Numper), which matches the period key
            // exactly, so a lot can only exist inside an existing period of the same company.
            entity.HasOne(d => d.SisPeriodo).WithMany(p => p.SisLotes)
                .HasForeignKey(d => new { d.CiaCodigo, d.Numper });
        });

        modelBuilder.Entity<SisMovCium>(entity =>
        {
            // This key order starts with the user, unlike most keys in this model, which start
            // with the company code.
            entity.HasKey(e => new { e.UsuaItem, e.CiaCodigo });
            entity.ToTable("sis_mov_cium");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisMovCia)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<SisMovPrg>(entity =>
        {
            // Program permission rows are unique per user, company, system and program code, with
            // no relationships declared.
            entity.HasKey(e => new { e.UsuaItem, e.CiaCodigo, e.PrgSistema, e.PrgCodigo });
            entity.ToTable("sis_mov_prg");
        });

        modelBuilder.Entity<SisPaise>(entity =>
        {
            entity.HasKey(e => e.IdPais);
            entity.ToTable("sis_paise");
        });

        modelBuilder.Entity<SisPeriodo>(entity =>
        {
            entity.HasKey(e => new { e.CiaCodigo, e.Numper });
            entity.ToTable("sis_periodo");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisPeriodos)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<SisProvincium>(entity =>
        {
            entity.HasKey(e => e.IdProvincia);
            entity.ToTable("sis_provincium");
            // Provinces belong to countries, and sectors below belong to cities, forming a
            // country, province, city, sector chain of single-column keys.
            entity.HasOne(d => d.IdPaisNavigation).WithMany(p => p.SisProvincia)
                .HasForeignKey(d => d.IdPais);
        });

        modelBuilder.Entity<SisSector>(entity =>
        {
            entity.HasKey(e => e.IdSector);
            entity.ToTable("sis_sector");
            entity.HasOne(d => d.IdCiudadNavigation).WithMany(p => p.SisSectors)
                .HasForeignKey(d => d.IdCiudad);
        });

        modelBuilder.Entity<SisUsuAlmacen>(entity =>
        {
            entity.HasKey(e => new { e.UsuaItem, e.CiaCodigo, e.AlmaCodigo });
            entity.ToTable("sis_usu_almacen");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisUsuAlmacens)
                .HasForeignKey(d => d.CiaCodigo);
            // Ignoring the warehouse navigation leaves AlmaCodigo as a plain column, so nothing
            // ties a user's warehouse code to an inv_almacene row.
            entity.Ignore(e => e.InvAlmacene);
            entity.HasOne(d => d.UsuaItemNavigation).WithMany(p => p.SisUsuAlmacens)
                .HasForeignKey(d => d.UsuaItem);
        });

        modelBuilder.Entity<SisUsuCaja>(entity =>
        {
            entity.ToTable("sis_usu_caja");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisUsuCajas)
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.UsuaItemNavigation).WithMany(p => p.SisUsuCajas)
                .HasForeignKey(d => d.UsuaItem);
        });

        modelBuilder.Entity<SisUsuCentro>(entity =>
        {
            // A user can be assigned to a given centre once per company.
            entity.HasKey(e => new { e.UsuaItem, e.CiaCodigo, e.Numcen });
            entity.ToTable("sis_usu_centro");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.SisUsuCentros)
                .HasForeignKey(d => d.CiaCodigo);
            // Numcen pairs by position with the centre key (CiaCodigo, Numecen).
            entity.HasOne(d => d.Cntrecen).WithMany(p => p.SisUsuCentros)
                .HasForeignKey(d => new { d.CiaCodigo, d.Numcen });
            entity.HasOne(d => d.UsuaItemNavigation).WithMany(p => p.SisUsuCentros)
                .HasForeignKey(d => d.UsuaItem);
        });

        modelBuilder.Entity<SisUsuario>(entity =>
        {
            entity.HasKey(e => e.UsuaItem);
            entity.ToTable("sis_usuario");
        });

        modelBuilder.Entity<SisUsuariosActivo>(entity =>
        {
            // This keyless entity is read-only through EF.
            entity.HasNoKey();
            entity.ToTable("sis_usuarios_activo");
        });

        modelBuilder.Entity<SubModulo>(entity =>
        {
            entity.ToTable("sub_modulo");
        });

        modelBuilder.Entity<Sucursal>(entity =>
        {
            // A branch code is unique within a company's centre. Its link to the centre uses the
            // same first two columns as its key.
            entity.HasKey(e => new { e.CiaCodigo, e.Numecen, e.CodigoSucursal });
            entity.ToTable("sucursal");
            entity.HasOne(d => d.Cntrecen).WithMany(p => p.Sucursals)
                .HasForeignKey(d => new { d.CiaCodigo, d.Numecen });
        });

        modelBuilder.Entity<TipoIdentificacion>(entity =>
        {
            entity.ToTable("tipo_identificacion");
        });

        modelBuilder.Entity<TiposDescuento>(entity =>
        {
            entity.HasKey(e => e.IdTipo);
            entity.ToTable("tipos_descuento");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.TiposDescuentos)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<TiposIngreso>(entity =>
        {
            entity.HasKey(e => e.IdTipo);
            entity.ToTable("tipos_ingreso");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.TiposIngresos)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<TiposNomina>(entity =>
        {
            // Payroll types live in the nom schema. Detail rows and the other configured foreign
            // keys reach them by TipoNominaId.
            entity.ToTable("tipos_nominas", "nom");
        });

        modelBuilder.Entity<TipoEvento>(entity =>
        {
            entity.HasKey(e => e.Codigo);
            entity.ToTable("tipo_evento");
        });

        // EmpleadoEvento has no DbSet property, but configuring it here adds it to the model. Code
        // reaches it through Set<EmpleadoEvento>(), and the loops below include its columns and
        // keys.
        modelBuilder.Entity<EmpleadoEvento>(entity =>
        {
            entity.ToTable("empleado_evento");
            // The company side has no inverse collection. The event-type side keeps one,
            // EmpleadoEventos.
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany()
                .HasForeignKey(d => d.CiaCodigo);
            entity.HasOne(d => d.IdTipoEventoNavigation).WithMany(p => p.EmpleadoEventos)
                .HasForeignKey(d => d.IdTipoEvento);
        });

        modelBuilder.Entity<TiposPrestamo>(entity =>
        {
            entity.HasKey(e => e.TipoPrestamoId);
            entity.ToTable("tipos_prestamo");
            entity.HasOne(d => d.CiaCodigoNavigation).WithMany(p => p.TiposPrestamos)
                .HasForeignKey(d => d.CiaCodigo);
        });

        modelBuilder.Entity<VisitaCliente>(entity =>
        {
            entity.ToTable("visita_cliente");
            entity.HasOne(d => d.IdLiquidacionNavigation).WithMany(p => p.VisitaClientes)
                .HasForeignKey(d => d.IdLiquidacion);
        });

        modelBuilder.Entity<VolanteHistorial>(entity =>
        {
            entity.ToTable("volante_historial", "nom");
        });

        modelBuilder.Entity<VoucherDetail>(entity =>
        {
            entity.HasKey(e => e.IdDetalle);
            entity.ToTable("voucher_detail");
            // With no HasPrincipalKey, UniqueId targets the principal's primary key.
            entity.HasOne(d => d.Unique).WithMany(p => p.VoucherDetails)
                .HasForeignKey(d => d.UniqueId);
        });

        modelBuilder.Entity<VoucherInvoice>(entity =>
        {
            // The invoice's primary key is UniqueId itself.
            entity.HasKey(e => e.UniqueId);
            entity.ToTable("voucher_invoice");
        });

        modelBuilder.Entity<ProgramVersion>(entity =>
        {
            entity.ToTable("program_versions");
            // PostgreSQL json checks that a value parses as JSON, then keeps the text as written,
            // including key order and whitespace.
            entity.Property(e => e.PatchNotes).HasColumnType("json");
        });

        // Relationships restrict deletes, as in the live schema: a row still referenced is refused.
        foreach (var foreignKey in modelBuilder.Model.GetEntityTypes().SelectMany(e => e.GetForeignKeys()))
            foreignKey.DeleteBehavior = DeleteBehavior.ClientSetNull;

        // As in the live schema, a required text column defaults to '', a number to 0 and a flag to
        // false, so a form (or a script) that leaves one unset still saves; keys and foreign keys
        // stay without a default.
        foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(e => e.GetProperties()))
        {
            // Dates with time are local times, as the live schema keeps them.
            if (property.ClrType == typeof(DateTime) || property.ClrType == typeof(DateTime?))
                property.SetColumnType("timestamp without time zone");
            // Nullable columns, keys and foreign keys get no default. For example, a missing
            // CiaCodigo is refused instead of silently becoming 0, while a required int amount is
            // given 0.
            if (property.IsNullable || property.IsKey() || property.IsForeignKey()) continue;
            // Only the exact CLR types listed below get a default. A required DateTime, float,
            // byte or Guid column gets none and still needs a value on insert. The date check
            // above runs before this filter, so nullable and key dates get the timestamp type too.
            var type = property.ClrType;
            // A property with a default SQL is treated by EF as generated on add. When the
            // property still holds its CLR default (null for strings, 0, false), EF leaves the
            // column out of the INSERT and the database supplies '', 0 or false.
            if (type == typeof(string) || type == typeof(char)) property.SetDefaultValueSql("''");
            else if (type == typeof(bool)) property.SetDefaultValueSql("false");
            else if (type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(decimal)
                || type == typeof(double)) property.SetDefaultValueSql("0");
        }
    }
}
