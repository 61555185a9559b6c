/*
 * Stores one employee's identity, contact, schedule and document fields plus many decimal amounts
 * as plain properties, and links the employee to a schedule and to punch rows. The schedule link
 * appears twice: the IdHorario key with IdHorarioNavigation to an EmpHorario, and the text
 * CodHorario, which nothing here ties to either. Non-nullable value fields fall back to type
 * defaults when unset: 0 for numbers, '\0' for chars and DateOnly.MinValue for dates.
 */
namespace JaltaNix.Data.ClockModels;

public class NomEmpleado
{
    public string? CiaCodigo { get; set; }

    public string? ProCod { get; set; }

    public string? EmpCod { get; set; }

    public string? EmpApellidos { get; set; }

    public string? EmpNombres { get; set; }

    public string? EmpNom { get; set; }

    public string? EmpDir { get; set; }

    public string? EmpCiu { get; set; }

    /// <summary>
    /// Nullable, so an unknown value is null; EmpFechai below is not nullable and reads as
    /// DateOnly.MinValue when never set.
    /// </summary>
    public DateOnly? EmpFechan { get; set; }

    public string? EmpCed { get; set; }

    public string? EmpLugnac { get; set; }

    public string? EmpNacio { get; set; }

    public string? DepCodigo { get; set; }

    public string? EmpCargo { get; set; }

    public string? EmpTel { get; set; }

    public string? EmpNiv { get; set; }

    public string? EmpEstr { get; set; }

    public string? EmpEstcivil { get; set; }

    public DateOnly EmpFechai { get; set; }

    public DateOnly? EmpFechas { get; set; }

    public string? EmpSsn { get; set; }

    /// <summary>
    /// A char with no check on allowed values here; an unset value is '\0'.
    /// </summary>
    public char EmpSex { get; set; }

    /// <summary>
    /// Decimal amounts like this one default to 0m, so an unset amount cannot be told apart from a
    /// real zero.
    /// </summary>
    public decimal EmpSmed { get; set; }

    public string? EmpTiponom { get; set; }

    public string? EmpTipopag { get; set; }

    public string? EmpCuenban { get; set; }

    public decimal EmpSue { get; set; }

    public decimal EmpDesp { get; set; }

    public decimal EmpBalp { get; set; }

    public decimal EmpDesf { get; set; }

    public decimal EmpBalf { get; set; }

    public decimal EmpDesco { get; set; }

    public string? EmpAfp { get; set; }

    public string? EmpNota { get; set; }

    public decimal EmpPagh { get; set; }

    public decimal EmpPage { get; set; }

    public string? EmpHorae { get; set; }

    public string? EmpHoras { get; set; }

    public string? EmpHorae2 { get; set; }

    public string? EmpHoras2 { get; set; }

    public string? EmpDial { get; set; }

    public char EmpTrabvac { get; set; }

    public DateOnly? EmpFeciniv { get; set; }

    public string? EmpCtasmed { get; set; }

    public string? EmpCtaprest { get; set; }

    public string? EmpProvincia { get; set; }

    public string? EmpSector { get; set; }

    public string? EmpPais { get; set; }

    public string? Numcen { get; set; }

    public DateOnly? EmpRegreso { get; set; }

    public decimal EmpIncentivo { get; set; }

    public decimal EmpAcumulado { get; set; }

    public decimal EmpPagos { get; set; }

    public decimal EmpDespcoop { get; set; }

    public decimal EmpBalpcoop { get; set; }

    public decimal EmpAhorros { get; set; }

    public decimal EmpBalahorros { get; set; }

    public decimal EmpIncentivof { get; set; }

    public char EmpAct { get; set; }

    public decimal EmpDescFijoIsr { get; set; }

    public string? EmpEmail { get; set; }

    public decimal EmpIncentivov { get; set; }

    public decimal EmpVehiculo { get; set; }

    public DateOnly? EmpFecvac { get; set; }

    public string? EmpEmail2 { get; set; }

    public decimal EmpHn { get; set; }

    public decimal EmpHe { get; set; }

    public decimal EmpThn { get; set; }

    public decimal EmpThe { get; set; }

    public decimal EmpComision { get; set; }

    public string? EmpFlota { get; set; }

    public decimal EmpDessuper { get; set; }

    public decimal EmpCoopotro { get; set; }

    public decimal EmpBalacumulado { get; set; }

    /// <summary>
    /// A plain int, unlike the nullable Id-prefixed keys such as IdPais or IdCiudad, so it reads 0
    /// when no value is given.
    /// </summary>
    public int IdSangre { get; set; }

    public string? EmpCelular { get; set; }

    public string? EmpFax { get; set; }

    /// <summary>
    /// Nullable short, while EmpPasaporte and EmpCategoriaLicencia below are non-nullable shorts
    /// that default to 0.
    /// </summary>
    public short? EmpSupervisor { get; set; }

    public string? EmpEmailEmpresa { get; set; }

    public string? EmpNoLicencia { get; set; }

    public string? EmpNotaLicencia { get; set; }

    public string? EmpNombreEmergencia { get; set; }

    public string? EmpTelEmergencia { get; set; }

    public string? EmpDireccionEmergencia { get; set; }

    public string? EmpAlergias { get; set; }

    public string? EmpMedico { get; set; }

    public string? EmpTelMedico { get; set; }

    /// <summary>
    /// EmpFoto holds text and EmpImagen holds raw bytes; nothing in this class keeps the two in
    /// step.
    /// </summary>
    public string? EmpFoto { get; set; }

    public string? EmpTelEmpresa { get; set; }

    public int? AseguradoraId { get; set; }

    public string? BancCodigo { get; set; }

    public int? NacionalidadId { get; set; }

    public string? EmpNumerovisa { get; set; }

    public int? AdmFondosId { get; set; }

    public string? EmpNumeropasaporte { get; set; }

    public int? AdmRiesgoId { get; set; }

    public int? CargoId { get; set; }

    public int? NivelId { get; set; }

    public int? IdPais { get; set; }

    public int? IdProvincia { get; set; }

    public int? IdSector { get; set; }

    public int? EmpLlave { get; set; }

    public int? EmpCarnet { get; set; }

    public int? IdCiudad { get; set; }

    public int? CodigoPonche { get; set; }

    public string? CenCodigo { get; set; }

    public decimal EmpDieta { get; set; }

    public string? RepCodigo { get; set; }

    public string? EmpNss { get; set; }

    public short EmpPasaporte { get; set; }

    public short EmpCategoriaLicencia { get; set; }

    public string? EmpleadoNotas { get; set; }

    /// <summary>
    /// Not nullable, so an employee with no value here still carries DateOnly.MinValue.
    /// </summary>
    public DateOnly EmpFechaLicencia { get; set; }

    public decimal DiasTrabajados { get; set; }

    public string? ClieCodigo { get; set; }

    /// <summary>
    /// A short rather than a bool, so any short value is accepted; code that reads it decides which
    /// values count.
    /// </summary>
    public short RequierePonche { get; set; }

    public decimal EmpSalarioTrece { get; set; }

    /// <summary>
    /// Non-nullable int, so it is 0 unless set, unlike the nullable keys around it.
    /// </summary>
    public int TipoNominaId { get; set; }

    public string? CodHorario { get; set; }

    /// <summary>
    /// Nullable, so an employee without an image stores null instead of an empty array.
    /// </summary>
    public byte[]? EmpImagen { get; set; }

    public int NomSerial { get; set; }

    public bool? EmpImprimirvolante { get; set; }

    public decimal MontoPagadoOtrosagentes { get; set; }

    /// <summary>
    /// When this is null, the employee has no EmpHorario and IdHorarioNavigation stays null.
    /// </summary>
    public int? IdHorario { get; set; }

    public int? IdTipoIdentificacion { get; set; }

    public decimal? Ping { get; set; }

    /// <summary>
    /// Starts as an empty list, so callers can add to it or enumerate it without a null check
    /// unless the property is reassigned.
    /// </summary>
    public virtual ICollection<NomPonchex> NomPonchexes { get; set; } = new List<NomPonchex>();

    public virtual EmpHorario? IdHorarioNavigation { get; set; }
}
