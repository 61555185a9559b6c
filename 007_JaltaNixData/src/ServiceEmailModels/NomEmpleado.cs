namespace JaltaNix.Data.ServiceEmailModels;

public partial class NomEmpleado
{
    /// <summary>
    /// CiaCodigo and ProCod are the only strings that must be present, apart from EmpSsn. EmpCod
    /// can be null even though pay detail rows refer to it.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public string ProCod { get; set; } = null!;

    public string? EmpCod { get; set; }

    public string? EmpApellidos { get; set; }

    public string? EmpNombres { get; set; }

    /// <summary>
    /// EmpNom is its own field and is not built from EmpNombres and EmpApellidos here, so the two
    /// can drift apart.
    /// </summary>
    public string? EmpNom { get; set; }

    public string? EmpDir { get; set; }

    public string? EmpCiu { get; set; }

    public string? EmpCed { get; set; }

    public string? EmpLugnac { get; set; }

    public DateOnly? EmpFechan { get; set; }

    public string? EmpNacio { get; set; }

    /// <summary>
    /// Hire date is required. Birth date, exit date and vacation dates are all nullable.
    /// </summary>
    public DateOnly EmpFechai { get; set; }

    public DateOnly? EmpFechas { get; set; }

    public string? DepCodigo { get; set; }

    public string? EmpCargo { get; set; }

    public string? EmpTel { get; set; }

    public string? EmpNiv { get; set; }

    public string? EmpEstr { get; set; }

    /// <summary>
    /// EmpSex, EmpTrabvac and EmpAct are single-character flags whose values are not set by this
    /// class.
    /// </summary>
    public char EmpSex { get; set; }

    public decimal EmpSmed { get; set; }

    public string? EmpEstcivil { get; set; }

    /// <summary>
    /// EmpSue is the current salary. Pay detail rows keep their own copy for each run.
    /// </summary>
    public decimal EmpSue { get; set; }

    public string EmpSsn { get; set; } = null!;

    /// <summary>
    /// The Desp/Balp, Desf/Balf, Despcoop/Balpcoop and Ahorros/Balahorros fields come in pairs of a
    /// deduction and a running balance. Nothing here keeps each pair consistent.
    /// </summary>
    public decimal EmpDesp { get; set; }

    public decimal EmpBalp { get; set; }

    public decimal EmpDesf { get; set; }

    public decimal EmpBalf { get; set; }

    public decimal EmpDesco { get; set; }

    public string? EmpTiponom { get; set; }

    public string? EmpTipopag { get; set; }

    public string? EmpCuenban { get; set; }

    public string? EmpAfp { get; set; }

    public string? EmpNota { get; set; }

    public decimal EmpPagh { get; set; }

    public decimal EmpPage { get; set; }

    /// <summary>
    /// Shift times are stored as free text, not as time types, so parsing and validating them is
    /// left to the caller.
    /// </summary>
    public string? EmpHorae { get; set; }

    public string? EmpHoras { get; set; }

    public string? EmpHorae2 { get; set; }

    public string? EmpHoras2 { get; set; }

    public char EmpTrabvac { get; set; }

    public DateOnly? EmpFeciniv { get; set; }

    public DateOnly? EmpRegreso { get; set; }

    public string? EmpDial { get; set; }

    public decimal EmpIncentivo { get; set; }

    public decimal EmpAcumulado { get; set; }

    public string? EmpCtasmed { get; set; }

    public string? EmpCtaprest { get; set; }

    public decimal EmpPagos { get; set; }

    public string? EmpProvincia { get; set; }

    public string? EmpSector { get; set; }

    public decimal EmpDespcoop { get; set; }

    public decimal EmpBalpcoop { get; set; }

    public decimal EmpAhorros { get; set; }

    public decimal EmpBalahorros { get; set; }

    public decimal EmpIncentivof { get; set; }

    public char EmpAct { get; set; }

    public decimal EmpDescFijoIsr { get; set; }

    public decimal EmpIncentivov { get; set; }

    public decimal EmpVehiculo { get; set; }

    public DateOnly? EmpFecvac { get; set; }

    public string? EmpPais { get; set; }

    public string? Numcen { get; set; }

    public decimal EmpHn { get; set; }

    public decimal EmpHe { get; set; }

    public decimal EmpThn { get; set; }

    public decimal EmpThe { get; set; }

    /// <summary>
    /// There are several contact email fields, and which one is used for mailing is decided outside
    /// this class.
    /// </summary>
    public string? EmpEmail { get; set; }

    public string? EmpEmail2 { get; set; }

    public string? EmpCelular { get; set; }

    public string? EmpFlota { get; set; }

    public string? EmpFax { get; set; }

    public string? EmpEmailEmpresa { get; set; }

    /// <summary>
    /// IdSangre is a required int, while the other lookup ids below are nullable.
    /// </summary>
    public int IdSangre { get; set; }

    public short? EmpSupervisor { get; set; }

    public string? EmpNoLicencia { get; set; }

    public string? EmpNotaLicencia { get; set; }

    public string? EmpNombreEmergencia { get; set; }

    public string? EmpTelEmergencia { get; set; }

    public string? EmpDireccionEmergencia { get; set; }

    public string? EmpAlergias { get; set; }

    public string? EmpMedico { get; set; }

    public string? EmpTelMedico { get; set; }

    public string? EmpFoto { get; set; }

    public decimal EmpComision { get; set; }

    public decimal EmpDessuper { get; set; }

    public decimal EmpCoopotro { get; set; }

    public decimal EmpBalacumulado { get; set; }

    public string? EmpTelEmpresa { get; set; }

    public string? BancCodigo { get; set; }

    public int? AseguradoraId { get; set; }

    public int? NacionalidadId { get; set; }

    public int? AdmFondosId { get; set; }

    public int? AdmRiesgoId { get; set; }

    public int? CargoId { get; set; }

    public int? NivelId { get; set; }

    public int? IdPais { get; set; }

    public int? IdProvincia { get; set; }

    public int? IdSector { get; set; }

    public int? EmpLlave { get; set; }

    public int? EmpCarnet { get; set; }

    public int? IdCiudad { get; set; }

    public string? EmpNumerovisa { get; set; }

    public string? EmpNumeropasaporte { get; set; }

    public int? CodigoPonche { get; set; }

    public string? RepCodigo { get; set; }

    public string? CenCodigo { get; set; }

    public decimal EmpDieta { get; set; }

    public string? EmpleadoNotas { get; set; }

    public string? EmpNss { get; set; }

    /// <summary>
    /// EmpPasaporte, EmpCategoriaLicencia and RequierePonche are shorts used as codes or flags, not
    /// counts.
    /// </summary>
    public short EmpPasaporte { get; set; }

    public short EmpCategoriaLicencia { get; set; }

    /// <summary>
    /// The licence date is required even when the employee has no licence number.
    /// </summary>
    public DateOnly EmpFechaLicencia { get; set; }

    public decimal DiasTrabajados { get; set; }

    public string? ClieCodigo { get; set; }

    public short RequierePonche { get; set; }

    public decimal EmpSalarioTrece { get; set; }

    /// <summary>
    /// A required pay-run type. Each employee belongs to exactly one.
    /// </summary>
    public int TipoNominaId { get; set; }

    public string? CodHorario { get; set; }

    /// <summary>
    /// EmpImagen holds the photo bytes inline, apart from the EmpFoto string, so loading the whole
    /// entity pulls the image too.
    /// </summary>
    public byte[]? EmpImagen { get; set; }

    public int NomSerial { get; set; }

    /// <summary>
    /// Nullable bool: null is a third state, separate from false.
    /// </summary>
    public bool? EmpImprimirvolante { get; set; }

    public decimal MontoPagadoOtrosagentes { get; set; }

    public string? IdentificadorCedula { get; set; }

    public int? IdHorario { get; set; }

    public int? IdTipoIdentificacion { get; set; }

    /// <summary>
    /// Ping is a nullable decimal. Its meaning is not shown here.
    /// </summary>
    public decimal? Ping { get; set; }

    public bool? PoncheMovil { get; set; }

    /// <summary>
    /// Geolocation for mobile clock-in is a separate nullable flag from PoncheMovil, and nothing
    /// here makes it depend on that flag.
    /// </summary>
    public bool? PoncheMovilGeolocalizacion { get; set; }

    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();
}
