/*
 * Maps eight PostgreSQL tables onto EF Core entities through Npgsql, setting for each its schema,
 * key, column names, lengths, numeric precision and database defaults. A caller either passes
 * options through the options constructor or uses the parameterless one, in which case
 * OnConfiguring supplies a fixed connection. OnModelCreating ties the tables together: every
 * detalle row references its encabezado by company, type id and sequence, its employee by company
 * and employee code, and its tipos_nominas row by type id. The model also declares two extensions
 * and a list of sequences that none of these mappings draws values from.
 */
using JaltaNix.Data.ServiceEmailModels;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.Data;

public partial class serviceEmailContext : DbContext
{
    /// <summary>
    /// Builds the context with no options, so IsConfigured stays false and OnConfiguring falls back
    /// to its own connection string; a context created with new and no arguments always takes this
    /// path.
    /// </summary>
    public serviceEmailContext()
    {
    }

    /// <summary>
    /// Passes caller-built options, such as ones registered through dependency injection, to
    /// DbContext; if they already name a provider, OnConfiguring leaves them alone and the fallback
    /// connection is not used.
    /// </summary>
    public serviceEmailContext(DbContextOptions<serviceEmailContext> options)
        : base(options)
    {
    }

    /// <summary>
    /// Rows of nom.detalle, identified by the four-part key of company, type id, type sequence and
    /// employee code that OnModelCreating sets up.
    /// </summary>
    public virtual DbSet<Detalle> Detalles { get; set; }

    /// <summary>
    /// Rows of nom.encabezado; each one owns the detalle rows that share its company, Id and
    /// TipoSecuencia values.
    /// </summary>
    public virtual DbSet<Encabezado> Encabezados { get; set; }

    /// <summary>
    /// Rows of nom_departamentos, mapped without a schema, so the table name is resolved through
    /// the connection's default schema rather than nom.
    /// </summary>
    public virtual DbSet<NomDepartamento> NomDepartamentos { get; set; }

    /// <summary>
    /// Rows of nom_empleado, also mapped without a schema and keyed by company and employee code;
    /// detalle rows point here through that pair.
    /// </summary>
    public virtual DbSet<NomEmpleado> NomEmpleados { get; set; }

    /// <summary>
    /// Rows of nom.nomina_notificacion_historial, a flat table with a single Id key and no
    /// relationships to the other sets.
    /// </summary>
    public virtual DbSet<NominaNotificacionHistorial> NominaNotificacionHistorials { get; set; }

    /// <summary>
    /// Rows of ponche_localizacion, where each latitude and longitude pair may appear only once.
    /// </summary>
    public virtual DbSet<PoncheLocalizacion> PoncheLocalizacions { get; set; }

    /// <summary>
    /// Rows of nom.tipos_nominas; both encabezado.id and detalle.tipo_nomina_id reference its Id.
    /// </summary>
    public virtual DbSet<TiposNomina> TiposNominas { get; set; }

    /// <summary>
    /// Rows of nom.volante_historial, a flat table with a single Id key and no mapped
    /// relationships.
    /// </summary>
    public virtual DbSet<VolanteHistorial> VolanteHistorials { get; set; }

    /// <summary>
    /// Runs when a context instance is first used, after any options given to the constructor have
    /// been applied.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // IsConfigured is true once the options constructor received a provider, so this branch
        // runs only for the parameterless constructor or for options with no provider, and then
        // connects Npgsql to the fixed server, database and port in the string; the check keeps
        // caller-supplied options, such as a different connection string, from being overridden
        // here.
        if (!optionsBuilder.IsConfigured)
            optionsBuilder.UseNpgsql("Server=10.20.20.65;Database=payroll_db;User id=postgres;Password=<password>;Port=5432");
    }

    /// <summary>
    /// EF runs this once per context type while building the model and caches the result, so later
    /// instances reuse the same mapping and nothing set on an individual instance can change it.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Records postgres_fdw and tablefunc as required extensions, so a migration built from
        // this model would emit CREATE EXTENSION IF NOT EXISTS for both; no table mapped here
        // refers to either.
        modelBuilder
            .HasPostgresExtension("postgres_fdw")
            .HasPostgresExtension("tablefunc");

        // Detalle is the most connected entity here: its key columns double as the foreign keys to
        // three other tables, so one set of key values fixes all of its parents at once.
        modelBuilder.Entity<Detalle>(entity =>
        {
            // The key order is company, type id, type sequence, employee code. A row ('A1', 5, 12,
            // '000042') is unique on all four together, so the same employee appears at most once
            // per company, type and sequence but may appear under many sequences.
            entity.HasKey(e => new { e.CiaCodigo, e.TipoNominaId, e.TipoNominaSecuencia, e.EmpCod }).HasName("detalle_pkey");

            // Lives in the nom schema; without the second argument EF would look for detalle in
            // the connection's default schema.
            entity.ToTable("detalle", "nom");

            // A plain, non-unique index over the same four columns in the same order as the
            // primary key; uniqueness comes from the key, not from this index.
            entity.HasIndex(e => new { e.CiaCodigo, e.TipoNominaId, e.TipoNominaSecuencia, e.EmpCod }, "detalle_idx");

            // Capped at four characters; PostgreSQL rejects a longer value on save with an error
            // rather than cutting it, and the empty-string server default only applies to inserts
            // that leave the column out.
            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Codigo Compania")
                .HasColumnName("cia_codigo");
            // Part of the key and also the foreign key to tipos_nominas.id, so a value with no
            // matching tipos_nominas row fails the detalle_tiponomina_fk constraint when saved.
            entity.Property(e => e.TipoNominaId)
                .HasDefaultValue(0)
                .HasComment("ID Tipo Nomina")
                .HasColumnName("tipo_nomina_id");
            // Second half of the link to encabezado: together with TipoNominaId it must match an
            // encabezado row's Id and TipoSecuencia under the same company.
            entity.Property(e => e.TipoNominaSecuencia)
                .HasDefaultValue(0)
                .HasComment("Secuencia Tipo Nomina")
                .HasColumnName("tipo_nomina_secuencia");
            // Declared varchar(6) here, while the emp_cod column it references in nom_empleado is
            // character(6); together with CiaCodigo it must match an existing employee for
            // detalle_empleado_fk to accept the row.
            entity.Property(e => e.EmpCod)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Codigo Empleado")
                .HasColumnName("emp_cod");
            // numeric(14,2) allows twelve digits before the point and two after, so the largest
            // storable amount is 999999999999.99; PostgreSQL rounds extra decimals, turning
            // 1500.125 into 1500.13, and rejects larger values with a numeric overflow error.
            entity.Property(e => e.Comision)
                .HasPrecision(14, 2)
                .HasComment("Comision del empleado")
                .HasColumnName("comision");
            // Up to twenty characters, with an empty string as the server default when an insert
            // leaves the column out.
            entity.Property(e => e.CuentaBancaria)
                .HasMaxLength(20)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Determina la cuenta usada para realizar el pago electronico al empleado")
                .HasColumnName("cuenta_bancaria");
            // Holds a department code on each detalle row; no relationship to nom_departamentos is
            // mapped, so EF does not tie it to a department entity.
            entity.Property(e => e.DepCodigo)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Codigo Departamento")
                .HasColumnName("dep_codigo");
            // Like Comision, DescAfp and the other Desc amounts below are numeric(14,2), so each
            // is kept to two decimals and capped at 999999999999.99.
            entity.Property(e => e.DescAfp)
                .HasPrecision(14, 2)
                .HasComment("Descuento A. F. P.")
                .HasColumnName("desc_afp");
            entity.Property(e => e.DescIsr)
                .HasPrecision(14, 2)
                .HasComment("Descuento I. S. R.")
                .HasColumnName("desc_isr");
            entity.Property(e => e.DescPrestamos)
                .HasPrecision(14, 2)
                .HasComment("Monto descuento prestamos")
                .HasColumnName("desc_prestamos");
            entity.Property(e => e.DescSegMedico)
                .HasPrecision(14, 2)
                .HasComment("Descuento Seguro Medico")
                .HasColumnName("desc_seg_medico");
            entity.Property(e => e.DescSfs)
                .HasPrecision(14, 2)
                .HasComment("Descuento S. F. S.")
                .HasColumnName("desc_sfs");
            // At most eight characters and stored as varchar, so unlike the fixed-length columns
            // elsewhere it comes back without space padding.
            entity.Property(e => e.DocumentoNd)
                .HasMaxLength(8)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Nota de debito generada en el banco.")
                .HasColumnName("documento_nd");
            // Limited to 30 characters, while nom_empleado.emp_nom is character(60), so a name
            // taken from the employee row must fit the narrower column to be saved here.
            entity.Property(e => e.EmpNom)
                .HasMaxLength(30)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Nombre Empleado")
                .HasColumnName("emp_nom");
            entity.Property(e => e.EmpSue)
                .HasPrecision(14, 2)
                .HasComment("Sueldo Empleado")
                .HasColumnName("emp_sue");
            entity.Property(e => e.MontoParaIsr)
                .HasPrecision(14, 2)
                .HasComment("Monto para I. S. R.")
                .HasColumnName("monto_para_isr");
            entity.Property(e => e.MontoVacaciones)
                .HasPrecision(14, 2)
                .HasComment("Monto pagado de vacaciones")
                .HasColumnName("monto_vacaciones");
            entity.Property(e => e.MontoVehiculo)
                .HasPrecision(14, 2)
                .HasColumnName("monto_vehiculo");
            // A four-character varchar here; the numcen columns in nom_departamentos and
            // nom_empleado are fixed-length character(4).
            entity.Property(e => e.Numcen)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Centro Costo")
                .HasColumnName("numcen");
            entity.Property(e => e.OtrosDescuentos)
                .HasPrecision(14, 2)
                .HasComment("Monto Otros Descuentos")
                .HasColumnName("otros_descuentos");
            entity.Property(e => e.OtrosIngresos)
                .HasPrecision(14, 2)
                .HasComment("Monto Otros Ingresos")
                .HasColumnName("otros_ingresos");
            // The one detalle amount with three decimals: numeric(14,3) leaves eleven digits
            // before the point, so 12345.6785 is stored as 12345.679.
            entity.Property(e => e.RemuneracionesOtrosAgentes)
                .HasPrecision(14, 3)
                .HasComment("almacena por nominas , las remuneraciones de otros agentes")
                .HasColumnName("remuneraciones_otros_agentes");
            // Declared with a short default; if the property is left at its CLR default EF omits
            // the column and the server stores 0.
            entity.Property(e => e.Vacaciones)
                .HasDefaultValue((short)0)
                .HasComment("Indica si el empleado esta de Vacaciones")
                .HasColumnName("vacaciones");

            // Links each detalle to tipos_nominas by TipoNominaId alone. With ClientSetNull EF
            // does not cascade a tipos_nominas delete to detalle, and it cannot clear this foreign
            // key because the column is part of detalle's primary key.
            entity.HasOne(d => d.TipoNomina).WithMany(p => p.Detalles)
                .HasForeignKey(d => d.TipoNominaId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("detalle_tiponomina_fk");

            // The composite foreign key lists CiaCodigo then EmpCod, matching the order of
            // nom_empleado's key; swapping them would pair the company code with the employee
            // code. Because CiaCodigo is shared with the encabezado link, a detalle row can only
            // join an employee and an encabezado of the same company.
            entity.HasOne(d => d.NomEmpleado).WithMany(p => p.Detalles)
                .HasForeignKey(d => new { d.CiaCodigo, d.EmpCod })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("detalle_empleado_fk");

            // Maps TipoNominaId onto encabezado.Id and TipoNominaSecuencia onto TipoSecuencia by
            // position. For example, detalle ('A1', 5, 12, '000042') resolves to encabezado ('A1',
            // 5, 12), to employee ('A1', '000042') and to tipos_nominas 5; since that encabezado
            // also points at tipos_nominas 5 through its Id, a detalle's TipoNomina and its
            // Encabezado's IdNavigation are always the same row.
            entity.HasOne(d => d.Encabezado).WithMany(p => p.Detalles)
                .HasForeignKey(d => new { d.CiaCodigo, d.TipoNominaId, d.TipoNominaSecuencia })
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("detalle_encabezado_fk");
        });

        // Encabezado rows carry the dates, totals and state shared by every detalle row beneath
        // them.
        modelBuilder.Entity<Encabezado>(entity =>
        {
            // Key order is company, Id, TipoSecuencia; detalle's three-column foreign key depends
            // on this order, and the constraint name given here is the one EF reports in errors
            // and uses in migrations.
            entity.HasKey(e => new { e.CiaCodigo, e.Id, e.TipoSecuencia }).HasName("encabezado_cia_codigo_id_tipo_secuencia_key");

            entity.ToTable("encabezado", "nom");

            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Codigo Compania")
                .HasColumnName("cia_codigo");
            // Doubles as a key part and the foreign key to tipos_nominas.id, so an encabezado can
            // only be saved for an Id that exists there.
            entity.Property(e => e.Id)
                .HasDefaultValue(0)
                .HasComment("Tipo Nomina ID")
                .HasColumnName("id");
            entity.Property(e => e.TipoSecuencia)
                .HasDefaultValue(0)
                .HasComment("Tipo Nomina Secuencia")
                .HasColumnName("tipo_secuencia");
            // Fixed-length character(8): PostgreSQL pads shorter values with spaces, so 'E1' is
            // stored and read back as 'E1' followed by six spaces.
            entity.Property(e => e.DocumentoEntradacnt)
                .HasMaxLength(8)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("documento_entradacnt");
            // now() is the start time of the inserting transaction, converted to a timestamp
            // without time zone in the session's zone, so every row inserted in one transaction
            // gets the same FechaAdd; the default only applies when EF omits the column because
            // the property holds its CLR default.
            entity.Property(e => e.FechaAdd)
                .HasDefaultValueSql("now()")
                .HasComment("Fecha y Hora de Registro")
                .HasColumnType("timestamp without time zone")
                .HasColumnName("fecha_add");
            // (now())::date gives the transaction's current date; FechaCierre, FechaFinal,
            // FechaInicio and FechaPago share this default, so an insert that sets none of them
            // records the same day in all four.
            entity.Property(e => e.FechaCierre)
                .HasDefaultValueSql("(now())::date")
                .HasComment("Fecha Cierre")
                .HasColumnName("fecha_cierre");
            entity.Property(e => e.FechaFinal)
                .HasDefaultValueSql("(now())::date")
                .HasComment("Fecha Final")
                .HasColumnName("fecha_final");
            entity.Property(e => e.FechaInicio)
                .HasDefaultValueSql("(now())::date")
                .HasComment("Fecha Inicio")
                .HasColumnName("fecha_inicio");
            entity.Property(e => e.FechaPago)
                .HasDefaultValueSql("(now())::date")
                .HasComment("Fecha de Pago de la Nomina")
                .HasColumnName("fecha_pago");
            // Left false in code, the column is omitted and the server default false is stored, so
            // both paths give the same value.
            entity.Property(e => e.GenerarEntrada)
                .HasDefaultValue(false)
                .HasComment("Este campo controla que el trigger de esta tabla no se ejecute dos veces en una misma operaciÃ³n.")
                .HasColumnName("generar_entrada");
            entity.Property(e => e.IdMoneda)
                .HasDefaultValue(0)
                .HasComment("almacena la moneda funcional")
                .HasColumnName("id_moneda");
            entity.Property(e => e.NominaPagadaBanco)
                .HasDefaultValue(false)
                .HasColumnName("nomina_pagada_banco");
            entity.Property(e => e.NotasdebitoGeneradas)
                .HasDefaultValue(false)
                .HasComment("Especifica si se han generado todas las notas de debito de esta nomina.")
                .HasColumnName("notasdebito_generadas");
            // Four decimals: numeric(14,4) leaves ten digits before the point, so a rate of
            // 58.12345 is stored as 58.1235.
            entity.Property(e => e.TasaMoneda)
                .HasPrecision(14, 4)
                .HasComment("Almacena la tasa al momento del cierre de nomina")
                .HasColumnName("tasa_moneda");
            // Defaults to 0 on the server, the same as an int's CLR default, so leaving it unset
            // and setting 0 store the same value.
            entity.Property(e => e.TipoDiasFrecuencia)
                .HasDefaultValue(0)
                .HasComment("Tipo Nomina Dias Frecuencia")
                .HasColumnName("tipo_dias_frecuencia");
            entity.Property(e => e.TipoEntradacnt)
                .HasMaxLength(2)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasComment("Tipo de Entrada para la entrada contable.")
                .HasColumnName("tipo_entradacnt");
            // varchar(1) defaulting to 'A'; when the property is null EF leaves the column out and
            // the row starts with 'A', while any explicit value, including an empty string, is
            // written as given.
            entity.Property(e => e.TipoEstado)
                .HasMaxLength(1)
                .HasDefaultValueSql("'A'::bpchar")
                .HasComment("Tipo Nomina Estado")
                .HasColumnName("tipo_estado");
            // TotalAfpPatrono and TotalSfsPatrono carry no database comment, unlike the other
            // totals, but share their numeric(14,2) limits.
            entity.Property(e => e.TotalAfpPatrono)
                .HasPrecision(14, 2)
                .HasColumnName("total_afp_patrono");
            entity.Property(e => e.TotalDescuentos)
                .HasPrecision(14, 2)
                .HasComment("Monto Total de Descuentos")
                .HasColumnName("total_descuentos");
            entity.Property(e => e.TotalIngresos)
                .HasPrecision(14, 2)
                .HasComment("Monto Total de Ingresos")
                .HasColumnName("total_ingresos");
            entity.Property(e => e.TotalRetensiones)
                .HasPrecision(14, 2)
                .HasComment("Monto Total de Retensiones")
                .HasColumnName("total_retensiones");
            entity.Property(e => e.TotalSfsPatrono)
                .HasPrecision(14, 2)
                .HasColumnName("total_sfs_patrono");

            // Each encabezado references one tipos_nominas row through Id, and tipos_nominas
            // exposes them as Encabezados. As with detalle, EF adds no cascade on delete, and Id
            // cannot be cleared because it is part of the primary key.
            entity.HasOne(d => d.IdNavigation).WithMany(p => p.Encabezados)
                .HasForeignKey(d => d.Id)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("fk_enbezado_tipos_nominas");
        });

        // Department mapping: a company-scoped code as key, a database-generated Id with its own
        // unique index, and a long list of twelve-character account columns.
        modelBuilder.Entity<NomDepartamento>(entity =>
        {
            // Key is company plus department code, both fixed-length, so a department is found by
            // those padded values rather than by Id.
            entity.HasKey(e => new { e.CiaCodigo, e.DepCodigo }).HasName("nom_departamentos_pkey");

            // No schema argument, so EF targets nom_departamentos in the connection's default
            // schema, unlike the nom tables above.
            entity.ToTable("nom_departamentos");

            // Id is not the key but is unique: two departments can never share an Id even across
            // companies, and saving a duplicate raises a unique violation.
            entity.HasIndex(e => e.Id, "nom_departamentos_id_key").IsUnique();

            // Non-unique index over the same columns and order as the primary key.
            entity.HasIndex(e => new { e.CiaCodigo, e.DepCodigo }, "nom_departamentos_idx");

            // character(4): a two-letter company code is stored and returned padded to four
            // characters with spaces, while detalle.cia_codigo, a varchar, holds it without
            // padding.
            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("cia_codigo");
            entity.Property(e => e.DepCodigo)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_codigo");
            // The account columns below are each limited to twelve characters and default to an
            // empty string; some are varchar and some fixed-length character(12), and the fixed
            // ones come back padded to twelve.
            entity.Property(e => e.CuentaAfp)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_afp");
            entity.Property(e => e.CuentaComision)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasComment("cuenta contable departamento")
                .HasColumnName("cuenta_comision");
            entity.Property(e => e.CuentaIsr)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_isr");
            entity.Property(e => e.CuentaMontoVehiculo)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_monto_vehiculo");
            entity.Property(e => e.CuentaSeg)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_seg");
            entity.Property(e => e.CuentaSfs)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_sfs");
            entity.Property(e => e.CuentaSueldo)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_sueldo");
            entity.Property(e => e.CuentaVacaciones)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Cuenta vacaciones por departamentos")
                .HasColumnName("cuenta_vacaciones");
            entity.Property(e => e.DepCtaafp)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctaafp");
            entity.Property(e => e.DepCtaaho)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctaaho");
            // One of the fixed-length accounts: a four-digit account such as '1101' is read back
            // as '1101' plus eight spaces.
            entity.Property(e => e.DepCtaavancesueldo)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasComment("Cuenta contable de avance a sueldo.")
                .HasColumnName("dep_ctaavancesueldo");
            entity.Property(e => e.DepCtacomision)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_ctacomision");
            entity.Property(e => e.DepCtacoop)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctacoop");
            entity.Property(e => e.DepCtaext)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_ctaext");
            entity.Property(e => e.DepCtafac)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctafac");
            entity.Property(e => e.DepCtafact)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctafact");
            entity.Property(e => e.DepCtahoranocturna)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasComment("Cuenta Contable de Horas Nocturnas")
                .HasColumnName("dep_ctahoranocturna");
            entity.Property(e => e.DepCtainc)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_ctainc");
            entity.Property(e => e.DepCtaisr)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctaisr");
            entity.Property(e => e.DepCtaotra)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctaotra");
            entity.Property(e => e.DepCtapres)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctapres");
            entity.Property(e => e.DepCtaseg)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctaseg");
            entity.Property(e => e.DepCtasmed)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("dep_ctasmed");
            entity.Property(e => e.DepCtasue)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_ctasue");
            entity.Property(e => e.DepCtaveh)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_ctaveh");
            // varchar(50) whose server default is written as an empty bpchar; PostgreSQL casts it
            // to varchar on insert, so the column still starts empty.
            entity.Property(e => e.DepNombre)
                .HasMaxLength(50)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("dep_nombre");
            entity.Property(e => e.DepStatus)
                .HasMaxLength(1)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("dep_status");
            entity.Property(e => e.DepSueneto)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_sueneto");
            // Filled by the database on insert, so EF leaves it out of the INSERT while it holds
            // its CLR default and reads the generated value back after saving.
            entity.Property(e => e.Id)
                .ValueGeneratedOnAdd()
                .HasColumnName("id");
            entity.Property(e => e.Numcen)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("numcen");
        });

        // Employee mapping keyed by company and employee code; most string columns are
        // fixed-length with empty-string defaults, and money columns mix numeric(12,2) and
        // numeric(14,2).
        modelBuilder.Entity<NomEmpleado>(entity =>
        {
            // detalle_empleado_fk references this pair, so a detalle row's company and employee
            // code must exist here before the detalle row can be saved.
            entity.HasKey(e => new { e.CiaCodigo, e.EmpCod }).HasName("nom_empleado_pk");

            entity.ToTable("nom_empleado");

            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("cia_codigo");
            // character(6), so a code of '42' is kept as '42' plus four spaces; the detalle copy
            // of this code is varchar(6).
            entity.Property(e => e.EmpCod)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_cod");
            entity.Property(e => e.AdmFondosId)
                .HasDefaultValue(0)
                .HasColumnName("adm_fondos_id");
            entity.Property(e => e.AdmRiesgoId)
                .HasDefaultValue(0)
                .HasColumnName("adm_riesgo_id");
            entity.Property(e => e.AseguradoraId)
                .HasDefaultValue(0)
                .HasColumnName("aseguradora_id");
            // Three fixed characters, so a shorter code is space-padded to three on storage.
            entity.Property(e => e.BancCodigo)
                .HasMaxLength(3)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasComment("Codigo Banco Comercial")
                .HasColumnName("banc_codigo");
            entity.Property(e => e.CargoId)
                .HasDefaultValue(0)
                .HasColumnName("cargo_id");
            entity.Property(e => e.CenCodigo)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("cen_codigo");
            entity.Property(e => e.ClieCodigo)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("clie_codigo");
            entity.Property(e => e.CodHorario)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("cod_horario");
            entity.Property(e => e.CodigoPonche)
                .HasDefaultValue(0)
                .HasColumnName("codigo_ponche");
            entity.Property(e => e.DepCodigo)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("dep_codigo");
            // Stored as numeric(14,2), so values keep two decimals: 14.5 is kept as 14.50.
            entity.Property(e => e.DiasTrabajados)
                .HasPrecision(14, 2)
                .HasColumnName("dias_trabajados");
            entity.Property(e => e.EmpAct)
                .HasMaxLength(1)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_act");
            // numeric(12,2) leaves ten digits before the point, two fewer than detalle's amounts,
            // so the largest value is 9999999999.99.
            entity.Property(e => e.EmpAcumulado)
                .HasPrecision(12, 2)
                .HasColumnName("emp_acumulado");
            entity.Property(e => e.EmpAfp)
                .HasMaxLength(15)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_afp");
            entity.Property(e => e.EmpAhorros)
                .HasPrecision(12, 2)
                .HasColumnName("emp_ahorros");
            // No length limit is configured, so the column accepts text of any length; its server
            // default is an empty text value.
            entity.Property(e => e.EmpAlergias)
                .HasDefaultValueSql("''::text")
                .HasColumnName("emp_alergias");
            entity.Property(e => e.EmpApellidos)
                .HasMaxLength(30)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_apellidos");
            entity.Property(e => e.EmpBalacumulado)
                .HasPrecision(14, 2)
                .HasColumnName("emp_balacumulado");
            // Precision 8 with no scale means scale zero: the column holds whole numbers up to
            // eight digits, and 1234.56 is stored as 1235.
            entity.Property(e => e.EmpBalahorros)
                .HasPrecision(8)
                .HasColumnName("emp_balahorros");
            entity.Property(e => e.EmpBalf)
                .HasPrecision(12, 2)
                .HasColumnName("emp_balf");
            entity.Property(e => e.EmpBalp)
                .HasPrecision(12, 2)
                .HasColumnName("emp_balp");
            entity.Property(e => e.EmpBalpcoop)
                .HasPrecision(12, 2)
                .HasColumnName("emp_balpcoop");
            entity.Property(e => e.EmpCargo)
                .HasMaxLength(60)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_cargo");
            entity.Property(e => e.EmpCarnet)
                .HasDefaultValue(0)
                .HasColumnName("emp_carnet");
            entity.Property(e => e.EmpCategoriaLicencia)
                .HasDefaultValue((short)0)
                .HasColumnName("emp_categoria_licencia");
            entity.Property(e => e.EmpCed)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_ced");
            entity.Property(e => e.EmpCelular)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_celular");
            entity.Property(e => e.EmpCiu)
                .HasMaxLength(60)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_ciu");
            entity.Property(e => e.EmpComision)
                .HasPrecision(14, 2)
                .HasColumnName("emp_comision");
            entity.Property(e => e.EmpCoopotro)
                .HasPrecision(14, 2)
                .HasColumnName("emp_coopotro");
            entity.Property(e => e.EmpCtaprest)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_ctaprest");
            entity.Property(e => e.EmpCtasmed)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_ctasmed");
            entity.Property(e => e.EmpCuenban)
                .HasMaxLength(20)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_cuenban");
            entity.Property(e => e.EmpDescFijoIsr)
                .HasPrecision(12, 2)
                .HasComment("Campo anterior emp_descvar fue cambiado al nuevo nombre para descontar fijo el valor de ISR")
                .HasColumnName("emp_desc_fijo_isr");
            entity.Property(e => e.EmpDesco)
                .HasPrecision(12, 2)
                .HasColumnName("emp_desco");
            entity.Property(e => e.EmpDesf)
                .HasPrecision(12, 2)
                .HasColumnName("emp_desf");
            entity.Property(e => e.EmpDesp)
                .HasPrecision(12, 2)
                .HasColumnName("emp_desp");
            entity.Property(e => e.EmpDespcoop)
                .HasPrecision(12, 2)
                .HasColumnName("emp_despcoop");
            entity.Property(e => e.EmpDessuper)
                .HasPrecision(14, 2)
                .HasColumnName("emp_dessuper");
            entity.Property(e => e.EmpDial)
                .HasMaxLength(3)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_dial");
            entity.Property(e => e.EmpDieta)
                .HasPrecision(14, 2)
                .HasColumnName("emp_dieta");
            entity.Property(e => e.EmpDir)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_dir");
            entity.Property(e => e.EmpDireccionEmergencia)
                .HasDefaultValueSql("''::text")
                .HasColumnName("emp_direccion_emergencia");
            entity.Property(e => e.EmpEmail)
                .HasMaxLength(100)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_email");
            entity.Property(e => e.EmpEmail2)
                .HasMaxLength(100)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_email2");
            entity.Property(e => e.EmpEmailEmpresa)
                .HasMaxLength(100)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_email_empresa");
            entity.Property(e => e.EmpEstcivil)
                .HasMaxLength(15)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_estcivil");
            entity.Property(e => e.EmpEstr)
                .HasMaxLength(40)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_estr");
            entity.Property(e => e.EmpFax)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_fax");
            // Stamps the inserting transaction's time only when EF omits the column because the
            // property holds its CLR default.
            entity.Property(e => e.EmpFechaLicencia)
                .HasDefaultValueSql("now()")
                .HasColumnName("emp_fecha_licencia");
            // These five date columns have neither default nor comment; EF writes whatever the
            // properties hold.
            entity.Property(e => e.EmpFechai).HasColumnName("emp_fechai");
            entity.Property(e => e.EmpFechan).HasColumnName("emp_fechan");
            entity.Property(e => e.EmpFechas).HasColumnName("emp_fechas");
            entity.Property(e => e.EmpFeciniv).HasColumnName("emp_feciniv");
            entity.Property(e => e.EmpFecvac).HasColumnName("emp_fecvac");
            entity.Property(e => e.EmpFlota)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_flota");
            entity.Property(e => e.EmpFoto)
                .HasMaxLength(100)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_foto");
            // numeric(7,2) leaves five digits before the point, so 99999.99 is the largest value;
            // EmpHn, EmpThe and EmpThn share this limit.
            entity.Property(e => e.EmpHe)
                .HasPrecision(7, 2)
                .HasColumnName("emp_he");
            entity.Property(e => e.EmpHn)
                .HasPrecision(7, 2)
                .HasColumnName("emp_hn");
            // Seven fixed characters; a shorter value is padded with spaces on storage and
            // returned padded.
            entity.Property(e => e.EmpHorae)
                .HasMaxLength(7)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_horae");
            entity.Property(e => e.EmpHorae2)
                .HasMaxLength(7)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_horae2");
            entity.Property(e => e.EmpHoras)
                .HasMaxLength(7)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_horas");
            entity.Property(e => e.EmpHoras2)
                .HasMaxLength(7)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_horas2");
            entity.Property(e => e.EmpImagen).HasColumnName("emp_imagen");
            // Server default true. EF leaves a property out of the INSERT while it holds its CLR
            // default, false for bool or null for bool?, so a new employee saved with this left at
            // that default is stored as true.
            entity.Property(e => e.EmpImprimirvolante)
                .HasDefaultValue(true)
                .HasColumnName("emp_imprimirvolante");
            entity.Property(e => e.EmpIncentivo)
                .HasPrecision(12, 2)
                .HasColumnName("emp_incentivo");
            entity.Property(e => e.EmpIncentivof)
                .HasPrecision(12, 2)
                .HasColumnName("emp_incentivof");
            entity.Property(e => e.EmpIncentivov)
                .HasPrecision(12, 2)
                .HasColumnName("emp_incentivov");
            entity.Property(e => e.EmpLlave)
                .HasDefaultValue(0)
                .HasColumnName("emp_llave");
            entity.Property(e => e.EmpLugnac)
                .HasMaxLength(30)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_lugnac");
            entity.Property(e => e.EmpMedico)
                .HasMaxLength(100)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_medico");
            entity.Property(e => e.EmpNacio)
                .HasMaxLength(30)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_nacio");
            entity.Property(e => e.EmpNiv)
                .HasMaxLength(40)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_niv");
            entity.Property(e => e.EmpNoLicencia)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_no_licencia");
            entity.Property(e => e.EmpNom)
                .HasMaxLength(60)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_nom");
            entity.Property(e => e.EmpNombreEmergencia)
                .HasMaxLength(100)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_nombre_emergencia");
            entity.Property(e => e.EmpNombres)
                .HasMaxLength(50)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_nombres");
            entity.Property(e => e.EmpNota)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_nota");
            entity.Property(e => e.EmpNotaLicencia)
                .HasDefaultValueSql("''::text")
                .HasColumnName("emp_nota_licencia");
            // Unlike the fixed-length columns around it this one has no server default, so
            // whatever the property holds is what gets written.
            entity.Property(e => e.EmpNss)
                .HasMaxLength(20)
                .IsFixedLength()
                .HasColumnName("emp_nss");
            entity.Property(e => e.EmpNumeropasaporte)
                .HasMaxLength(30)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Numero de pasaporte del empleado.")
                .HasColumnName("emp_numeropasaporte");
            entity.Property(e => e.EmpNumerovisa)
                .HasMaxLength(30)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Numero de visa del empleado.")
                .HasColumnName("emp_numerovisa");
            entity.Property(e => e.EmpPage)
                .HasPrecision(12, 2)
                .HasColumnName("emp_page");
            entity.Property(e => e.EmpPagh)
                .HasPrecision(12, 2)
                .HasColumnName("emp_pagh");
            // numeric(5) with scale zero: whole numbers up to 99999.
            entity.Property(e => e.EmpPagos)
                .HasPrecision(5)
                .HasColumnName("emp_pagos");
            entity.Property(e => e.EmpPais)
                .HasMaxLength(60)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_pais");
            entity.Property(e => e.EmpPasaporte)
                .HasDefaultValue((short)0)
                .HasColumnName("emp_pasaporte");
            entity.Property(e => e.EmpProvincia)
                .HasMaxLength(60)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_provincia");
            entity.Property(e => e.EmpRegreso).HasColumnName("emp_regreso");
            entity.Property(e => e.EmpSalarioTrece)
                .HasPrecision(14, 2)
                .HasColumnName("emp_salario_trece");
            entity.Property(e => e.EmpSector)
                .HasMaxLength(60)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_sector");
            entity.Property(e => e.EmpSex)
                .HasMaxLength(1)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_sex");
            entity.Property(e => e.EmpSmed)
                .HasPrecision(12, 2)
                .HasColumnName("emp_smed");
            entity.Property(e => e.EmpSsn)
                .HasMaxLength(20)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_ssn");
            entity.Property(e => e.EmpSue)
                .HasPrecision(12, 2)
                .HasColumnName("emp_sue");
            entity.Property(e => e.EmpSupervisor)
                .HasDefaultValue((short)0)
                .HasColumnName("emp_supervisor");
            entity.Property(e => e.EmpTel)
                .HasMaxLength(20)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_tel");
            entity.Property(e => e.EmpTelEmergencia)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_tel_emergencia");
            entity.Property(e => e.EmpTelEmpresa)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_tel_empresa");
            entity.Property(e => e.EmpTelMedico)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("emp_tel_medico");
            entity.Property(e => e.EmpThe)
                .HasPrecision(7, 2)
                .HasColumnName("emp_the");
            entity.Property(e => e.EmpThn)
                .HasPrecision(7, 2)
                .HasColumnName("emp_thn");
            entity.Property(e => e.EmpTiponom)
                .HasMaxLength(15)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_tiponom");
            entity.Property(e => e.EmpTipopag)
                .HasMaxLength(15)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("emp_tipopag");
            entity.Property(e => e.EmpTrabvac)
                .HasMaxLength(1)
                .HasDefaultValueSql("''::bpchar")
                .HasColumnName("emp_trabvac");
            entity.Property(e => e.EmpVehiculo)
                .HasPrecision(12, 2)
                .HasColumnName("emp_vehiculo");
            entity.Property(e => e.EmpleadoNotas)
                .HasDefaultValueSql("''::text")
                .HasComment("Nota del empleado")
                .HasColumnName("empleado_notas");
            entity.Property(e => e.IdCiudad)
                .HasDefaultValue(0)
                .HasColumnName("id_ciudad");
            entity.Property(e => e.IdHorario).HasColumnName("id_horario");
            entity.Property(e => e.IdPais)
                .HasDefaultValue(0)
                .HasColumnName("id_pais");
            entity.Property(e => e.IdProvincia)
                .HasDefaultValue(0)
                .HasColumnName("id_provincia");
            entity.Property(e => e.IdSangre)
                .HasDefaultValue(0)
                .HasColumnName("id_sangre");
            entity.Property(e => e.IdSector)
                .HasDefaultValue(0)
                .HasColumnName("id_sector");
            entity.Property(e => e.IdTipoIdentificacion).HasColumnName("id_tipo_identificacion");
            entity.Property(e => e.IdentificadorCedula)
                .HasMaxLength(13)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("identificador_cedula");
            entity.Property(e => e.MontoPagadoOtrosagentes)
                .HasPrecision(14, 3)
                .HasComment("Monto utilizado para almacenar ingresos pagadospor otros agentes, para calcular ISR")
                .HasColumnName("monto_pagado_otrosagentes");
            entity.Property(e => e.NacionalidadId)
                .HasDefaultValue(0)
                .HasColumnName("nacionalidad_id");
            entity.Property(e => e.NivelId)
                .HasDefaultValue(0)
                .HasColumnName("nivel_id");
            // Generated by the database on insert; it is not part of the key, which stays company
            // plus employee code, and EF reads the new value back after saving.
            entity.Property(e => e.NomSerial)
                .ValueGeneratedOnAdd()
                .HasColumnName("nom_serial");
            entity.Property(e => e.Numcen)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasComment("Centro de Costo")
                .HasColumnName("numcen");
            // numeric(4) with scale zero, so at most 9999; the default is given as SQL text '0'
            // rather than as a CLR value.
            entity.Property(e => e.Ping)
                .HasPrecision(4)
                .HasDefaultValueSql("0")
                .HasColumnName("ping");
            entity.Property(e => e.PoncheMovil)
                .HasDefaultValue(false)
                .HasColumnName("ponche_movil");
            entity.Property(e => e.PoncheMovilGeolocalizacion)
                .HasDefaultValue(false)
                .HasColumnName("ponche_movil_geolocalizacion");
            entity.Property(e => e.ProCod)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("pro_cod");
            entity.Property(e => e.RepCodigo)
                .HasMaxLength(2)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("rep_codigo");
            // Server default 1. If the property is a plain short, EF omits it while it holds 0,
            // its CLR default, so a new employee saved with 0 here is stored as 1; nonzero values
            // are written as given.
            entity.Property(e => e.RequierePonche)
                .HasDefaultValue((short)1)
                .HasColumnName("requiere_ponche");
            // No relationship is mapped for this column, unlike detalle.tipo_nomina_id, so EF does
            // not link employees to a tipos_nominas row through it.
            entity.Property(e => e.TipoNominaId)
                .HasDefaultValue(0)
                .HasComment("Tipo Nomina ID")
                .HasColumnName("tipo_nomina_id");
        });

        // A flat history table in nom with its own Id key; none of its columns has a server
        // default or database comment.
        modelBuilder.Entity<NominaNotificacionHistorial>(entity =>
        {
            // Id is the only key and no other column is unique, so several rows may carry the same
            // CiaCodigo, IdNomina and SecuenciaNomina.
            entity.HasKey(e => e.Id).HasName("nomina_notificacion_historial_pkey");

            entity.ToTable("nomina_notificacion_historial", "nom");

            entity.Property(e => e.Id).HasColumnName("id");
            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasColumnName("cia_codigo");
            entity.Property(e => e.EstadoNomina)
                .HasMaxLength(1)
                .HasColumnName("estado_nomina");
            // timestamp without time zone stores no offset, so the value is read back as the same
            // wall-clock time with no zone information.
            entity.Property(e => e.FechaRegistro)
                .HasColumnType("timestamp without time zone")
                .HasColumnName("fecha_registro");
            // IdNomina and SecuenciaNomina have no mapped relationship to encabezado or
            // tipos_nominas, so EF treats them as plain values.
            entity.Property(e => e.IdNomina).HasColumnName("id_nomina");
            entity.Property(e => e.NotificacionProcesada).HasColumnName("notificacion_procesada");
            entity.Property(e => e.SecuenciaNomina).HasColumnName("secuencia_nomina");
        });

        // Keyed by LocationId and placed in the default schema, with a second uniqueness rule on
        // the coordinates.
        modelBuilder.Entity<PoncheLocalizacion>(entity =>
        {
            entity.HasKey(e => e.LocationId).HasName("ponche_localizacion_pkey");

            entity.ToTable("ponche_localizacion");

            // The unique index allows each (Latitude, Longitude) pair only once: saving a second
            // location at (10.500000, -20.250000) when one already exists there fails with a
            // unique violation, while the same latitude with a different longitude is accepted.
            entity.HasIndex(e => new { e.Latitude, e.Longitude }, "ponche_localizacion_latitude_longitude_key").IsUnique();

            entity.Property(e => e.LocationId).HasColumnName("location_id");
            // numeric(10,6) keeps six decimals and four integer digits, enough for plus or minus
            // 180 degrees; 10.1234567 is rounded to 10.123457 before the unique index compares it,
            // so points closer than that collapse to the same pair.
            entity.Property(e => e.Latitude)
                .HasPrecision(10, 6)
                .HasColumnName("latitude");
            entity.Property(e => e.LocImage).HasColumnName("loc_image");
            entity.Property(e => e.Location)
                .HasMaxLength(100)
                .HasColumnName("location");
            entity.Property(e => e.LocationName)
                .HasMaxLength(100)
                .HasColumnName("location_name");
            entity.Property(e => e.Longitude)
                .HasPrecision(10, 6)
                .HasColumnName("longitude");
        });

        // tipos_nominas lives in nom; its Id is referenced by encabezado and detalle, and most of
        // its settings are numeric or boolean switches with server defaults.
        modelBuilder.Entity<TiposNomina>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("tipos_nominas_pkey");

            entity.ToTable("tipos_nominas", "nom");

            // Id comes from the nom."tipos_nominas_ID_seq" sequence through its server default;
            // the quoted name keeps the upper-case ID exact, and EF lets the database assign the
            // value while the property holds its CLR default.
            entity.Property(e => e.Id)
                .HasDefaultValueSql("nextval('nom.\"tipos_nominas_ID_seq\"'::regclass)")
                .HasComment("ID Tipo de NÃ³mina")
                .HasColumnName("id");
            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasDefaultValueSql("''::character varying")
                .HasComment("CÃ³digo CompaÃ±ia")
                .HasColumnName("cia_codigo");
            // Server default 3. For an int property EF omits 0, its CLR default, so a new row left
            // at 0 is stored as 3, while 1 or 2 are written as given; ConfigurarRetenerIsr below
            // works the same way.
            entity.Property(e => e.ConfiguracionRetenerTss)
                .HasDefaultValue(3)
                .HasComment("Indica en que nomina va a retener la tss")
                .HasColumnName("configuracion_retener_tss");
            entity.Property(e => e.ConfigurarRetenerIsr)
                .HasDefaultValue(3)
                .HasComment("indica en que nomina va a descontar el ISR")
                .HasColumnName("configurar_retener_isr");
            entity.Property(e => e.ControlSegDependienteIsr)
                .HasDefaultValue(0)
                .HasComment("Controla si se va a sumar o restar el monto de seguro dependiente para el calculo del ISR")
                .HasColumnName("control_seg_dependiente_isr");
            entity.Property(e => e.CuentaAfp)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_afp");
            entity.Property(e => e.CuentaIsr)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_isr");
            entity.Property(e => e.CuentaSeg)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_seg");
            entity.Property(e => e.CuentaSfs)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_sfs");
            entity.Property(e => e.CuentaSueldo)
                .HasMaxLength(12)
                .HasDefaultValueSql("''::character varying")
                .HasColumnName("cuenta_sueldo");
            entity.Property(e => e.FechaFinalDefinidaUsuario)
                .HasDefaultValue(0)
                .HasComment("Indentifica que la fecha final sera definida por el usuario")
                .HasColumnName("fecha_final_definida_usuario");
            entity.Property(e => e.FrecuenciaPagoVehiculo)
                .HasDefaultValue(0)
                .HasColumnName("frecuencia_pago_vehiculo");
            // character(3), so a shorter value is padded with spaces.
            entity.Property(e => e.IdentificadorTss)
                .HasMaxLength(3)
                .HasDefaultValueSql("''::bpchar")
                .IsFixedLength()
                .HasColumnName("identificador_tss");
            entity.Property(e => e.NominaBonificacion)
                .HasDefaultValue(false)
                .HasComment("identifica si una nomina es de bonificacion")
                .HasColumnName("nomina_bonificacion");
            entity.Property(e => e.NominaComision)
                .HasDefaultValue(0)
                .HasComment("Nomina comision")
                .HasColumnName("nomina_comision");
            entity.Property(e => e.Notas)
                .HasDefaultValueSql("''::text")
                .HasColumnName("notas");
            entity.Property(e => e.SetMontoVehiculoTss)
                .HasDefaultValue((short)0)
                .HasComment("Identifica si el monto de vehiculo se icluira para el descuento de TSS")
                .HasColumnName("set_monto_vehiculo_tss");
            // Same CLR-default rule as emp_imprimirvolante: a new row whose Status is left at its
            // CLR default ends up true.
            entity.Property(e => e.Status)
                .HasDefaultValue(true)
                .HasColumnName("status");
            entity.Property(e => e.TipoAfp)
                .HasDefaultValue(0)
                .HasComment("Retener A. F. P.")
                .HasColumnName("tipo_afp");
            entity.Property(e => e.TipoAperturar)
                .HasDefaultValue((short)0)
                .HasComment("Aperturar la Nomina mas de una vez")
                .HasColumnName("tipo_aperturar");
            // Up to six characters, like the employee and department codes, but stored as varchar,
            // so it is not padded.
            entity.Property(e => e.TipoCodigo)
                .HasMaxLength(6)
                .HasDefaultValueSql("''::character varying")
                .HasComment("Identificador de NÃ³mina")
                .HasColumnName("tipo_codigo");
            entity.Property(e => e.TipoDescripcion)
                .HasMaxLength(40)
                .HasDefaultValueSql("''::character varying")
                .HasComment("DescripciÃ³n NÃ³mina")
                .HasColumnName("tipo_descripcion");
            entity.Property(e => e.TipoDiasFrecuencia)
                .HasDefaultValue(0)
                .HasComment("Cantidad de DÃ\u00ADas para la Frecuencia de la NÃ³mina")
                .HasColumnName("tipo_dias_frecuencia");
            entity.Property(e => e.TipoDoblesueldo)
                .HasDefaultValue((short)0)
                .HasComment("Nomina Doble sueldo")
                .HasColumnName("tipo_doblesueldo");
            // Same 'A' default as encabezado.tipo_estado, applied when the property is null on
            // insert.
            entity.Property(e => e.TipoEstado)
                .HasMaxLength(1)
                .HasDefaultValueSql("'A'::bpchar")
                .HasComment("Estado NÃ³mina [Abierta, Cerrada]")
                .HasColumnName("tipo_estado");
            entity.Property(e => e.TipoFrecuencia)
                .HasDefaultValue(0)
                .HasComment("Frecuencia NÃ³mina [Semanal, Quincenal, Mensual, Abierta]")
                .HasColumnName("tipo_frecuencia");
            entity.Property(e => e.TipoIsr)
                .HasDefaultValue(0)
                .HasComment("Retener I. S. R.")
                .HasColumnName("tipo_isr");
            entity.Property(e => e.TipoRedondea)
                .HasDefaultValue(0)
                .HasComment("Redondear Decimales")
                .HasColumnName("tipo_redondea");
            entity.Property(e => e.TipoRetensiones)
                .HasDefaultValue(0)
                .HasComment("Realizar Retensiones")
                .HasColumnName("tipo_retensiones");
            entity.Property(e => e.TipoSecuencia)
                .HasDefaultValue(0)
                .HasComment("Secuencia de NÃ³mina")
                .HasColumnName("tipo_secuencia");
            entity.Property(e => e.TipoSegmed)
                .HasDefaultValue(0)
                .HasComment("Retener Seguro Medico")
                .HasColumnName("tipo_segmed");
            entity.Property(e => e.TipoTss)
                .HasDefaultValue(0)
                .HasComment("Retener T. S. S.")
                .HasColumnName("tipo_tss");
            entity.Property(e => e.UsarFechaPagoRetenciones)
                .HasDefaultValue(false)
                .HasColumnName("usar_fecha_pago_retenciones");
        });

        // Another flat history table in nom, keyed by Id alone with no server defaults.
        modelBuilder.Entity<VolanteHistorial>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("volante_historial_pkey");

            entity.ToTable("volante_historial", "nom");

            entity.Property(e => e.Id).HasColumnName("id");
            entity.Property(e => e.CiaCodigo)
                .HasMaxLength(4)
                .HasColumnName("cia_codigo");
            entity.Property(e => e.EmailEnviado).HasColumnName("email_enviado");
            // Allows up to 200 characters, far wider than the six-character emp_cod, and has no
            // mapped relationship to nom_empleado.
            entity.Property(e => e.EmpleadoCodigo)
                .HasMaxLength(200)
                .HasColumnName("empleado_codigo");
            entity.Property(e => e.FechaRegistro)
                .HasColumnType("timestamp without time zone")
                .HasColumnName("fecha_registro");
            // IdNomina and SecuenciaNomina are plain values here, with no foreign key to
            // encabezado.
            entity.Property(e => e.IdNomina).HasColumnName("id_nomina");
            entity.Property(e => e.SecuenciaNomina).HasColumnName("secuencia_nomina");
        });

        // The sequences below are declared in the model only; no property mapped in this class
        // draws from them. Those without a schema argument resolve in the connection's default
        // schema, and a migration built from this model would create them as bigint sequences
        // starting at 1 with step 1.
        modelBuilder.HasSequence("cxc_bonos_tarpref_codigo_seq");
        modelBuilder.HasSequence("cxc_transf_tarpref_codigo_seq");
        // The second argument puts this sequence in the vtas schema; HasMax caps it at 2147483647,
        // the largest int, and since it is not cyclic, nextval fails once that value has been
        // handed out.
        modelBuilder.HasSequence("h_recibo_conduce_id_seq", "vtas").HasMax(2147483647L);
        modelBuilder.HasSequence("head_auditoria_id_seq");
        modelBuilder.HasSequence("inv_claves_codigo_seq");
        modelBuilder.HasSequence("inv_detalle_requisicion_item_secuencia_seq").HasMax(2147483647L);
        modelBuilder.HasSequence("inv_enc_cambios_cambio_id_seq");
        modelBuilder.HasSequence("inv_enc_rma_rma_id_seq");
        modelBuilder.HasSequence("inv_ofertas_codigo_seq");
        modelBuilder.HasSequence("inv_pedidosc_mov_orden_seq").HasMax(2147483647L);
        modelBuilder.HasSequence("inv_ventasc_mov_orden_seq").HasMax(2147483647L);
        modelBuilder.HasSequence("nom_desc_recurrentes_descuento_id_seq");
        modelBuilder.HasSequence("nom_emp_dietas_secuencia_seq");
        modelBuilder.HasSequence("nom_emppermisos_id_permiso_seq").HasMax(2147483647L);
        modelBuilder.HasSequence("nom_ingresos_recurrentes_ingreso_id_seq");
        modelBuilder.HasSequence("nom_solicitud_vacaciones_sol_vaca_id_seq");
        modelBuilder.HasSequence("nom_tipo_descuento_id_tipo_seq");
        modelBuilder.HasSequence("nom_tipo_incentivo_id_tipo_seq");
        modelBuilder.HasSequence("nom_tippermisos_id_tipopermiso_seq").HasMax(2147483647L);
        // Placed in the caja_chica schema, with the same int-sized cap.
        modelBuilder.HasSequence("reposicion_id_seq", "caja_chica").HasMax(2147483647L);
        // Npgsql quotes identifiers, so this upper-case name refers to a sequence called exactly
        // SEC_BORRAR, not sec_borrar.
        modelBuilder.HasSequence("SEC_BORRAR");
        modelBuilder.HasSequence("sis_monedas_mon_id_seq");
        modelBuilder.HasSequence("veh_color_id_color_seq").HasMax(2147483647L);
        modelBuilder.HasSequence("veh_marca_id_marca_seq").HasMax(2147483647L);
        modelBuilder.HasSequence("veh_modelo_id_modelo_seq").HasMax(2147483647L);
        // Last of the int-capped sequences; the ones declared without HasMax can run up to the
        // bigint limit.
        modelBuilder.HasSequence("veh_tiposvehiculos_id_tipovehiculo_seq").HasMax(2147483647L);
    }
}
