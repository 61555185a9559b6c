/*
 * Holds one NomEmpleado row: many string fields, DateOnly dates, many decimal values, char and
 * short flags, nullable int ids for lookup links, and navigation properties to related records.
 * Single links such as Cargo, Nacionalidad, Nivel and the IdXxxNavigation properties sit next to
 * id properties with matching names, while each ICollection starts as an empty List so a new
 * instance can take children without null checks. NomLiquidacion and NomSaldoFavor are single
 * optional objects rather than collections.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomEmpleado
{
    /// <summary>
    /// Nullable; the child types shown here also carry a CiaCodigo, and CiaCodigoNavigation below
    /// is the matching optional SisCompania link.
    /// </summary>
    public string? CiaCodigo { get; set; }

    public string? ProCod { get; set; }

    /// <summary>
    /// Required, with null! only silencing the nullable warning; child types here such as
    /// NomEmpAusencia and NomEmppermiso also carry an EmpCod string.
    /// </summary>
    public string EmpCod { get; set; } = null!;

    public string EmpApellidos { get; set; } = null!;

    public string EmpNombres { get; set; } = null!;

    public string? EmpNom { get; set; }

    public string? EmpDir { get; set; }

    /// <summary>
    /// String properties declared without ? and without an initializer, like this one, still start
    /// as null on a new object.
    /// </summary>
    public string EmpCiu { get; set; }

    public string EmpCed { get; set; }

    public string EmpLugnac { get; set; }

    public string EmpNacio { get; set; } = null!;

    public string? DepCodigo { get; set; }

    public string? EmpCargo { get; set; }

    public string? EmpTel { get; set; }

    public string? EmpNiv { get; set; }

    public string EmpEstr { get; set; } = null!;

    public string? EmpEstcivil { get; set; }

    public string? EmpSsn { get; set; }

    public DateOnly? EmpFechan { get; set; }

    /// <summary>
    /// EmpFechan, EmpFechas and the other DateOnly? values may be null, while EmpFechai is a plain
    /// DateOnly that is DateOnly.MinValue if never set.
    /// </summary>
    public DateOnly EmpFechai { get; set; }

    public DateOnly? EmpFechas { get; set; }

    /// <summary>
    /// char value types such as EmpSex, EmpTrabvac and EmpAct hold char zero rather than null on a
    /// new instance.
    /// </summary>
    public char EmpSex { get; set; }

    /// <summary>
    /// Decimal fields here default to 0 and keep base-ten precision, so repeated additions of
    /// values like 0.10 stay exact.
    /// </summary>
    public decimal EmpSmed { get; set; }

    public decimal EmpSue { get; set; }

    public string EmpTiponom { get; set; }

    public string EmpTipopag { get; set; }

    public string? EmpCuenban { get; set; }

    public decimal EmpDesp { get; set; }

    public decimal EmpBalp { get; set; }

    public decimal EmpDesf { get; set; }

    public decimal EmpBalf { get; set; }

    public decimal EmpDesco { get; set; }

    public string? EmpAfp { get; set; }

    public decimal EmpPagh { get; set; }

    public decimal EmpPage { get; set; }

    public char EmpTrabvac { get; set; }

    public DateOnly? EmpFeciniv { get; set; }

    public DateOnly? EmpRegreso { get; set; }

    public decimal EmpIncentivo { get; set; }

    public decimal EmpAcumulado { get; set; }

    public decimal EmpPagos { get; set; }

    public decimal EmpDespcoop { get; set; }

    public decimal EmpBalpcoop { get; set; }

    public decimal EmpAhorros { get; set; }

    public decimal EmpBalahorros { get; set; }

    public decimal EmpIncentivof { get; set; }

    public string EmpNota { get; set; }

    public char EmpAct { get; set; }

    public string EmpHorae { get; set; }

    public string EmpHoras { get; set; }

    public string EmpHorae2 { get; set; }

    public string EmpHoras2 { get; set; }

    public string EmpDial { get; set; }

    public string EmpCtasmed { get; set; }

    public string EmpCtaprest { get; set; }

    public decimal EmpDescFijoIsr { get; set; }

    public decimal EmpIncentivov { get; set; }

    public decimal EmpVehiculo { get; set; }

    public DateOnly? EmpFecvac { get; set; }

    public decimal EmpHn { get; set; }

    public decimal EmpHe { get; set; }

    public decimal EmpThn { get; set; }

    public decimal EmpThe { get; set; }

    public decimal EmpComision { get; set; }

    public decimal EmpDessuper { get; set; }

    public decimal EmpCoopotro { get; set; }

    public decimal EmpBalacumulado { get; set; }

    /// <summary>
    /// IdSangre is a plain int, so unlike the nullable ids below it cannot record an absent value
    /// and defaults to 0.
    /// </summary>
    public int IdSangre { get; set; }

    public string EmpProvincia { get; set; }

    public string EmpSector { get; set; }

    public string EmpPais { get; set; }

    /// <summary>
    /// A short? can be null; a short holds values up to 32767.
    /// </summary>
    public short? EmpSupervisor { get; set; }

    public string Numcen { get; set; }

    public string EmpEmail { get; set; }

    public string EmpEmail2 { get; set; }

    public string EmpCelular { get; set; }

    public string EmpFlota { get; set; }

    /// <summary>
    /// Each int? id from here down may be null; the navigation properties below whose names match
    /// (Nacionalidad, Nivel, IdPaisNavigation and so on) are also declared nullable, except Cargo.
    /// </summary>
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

    public string EmpFax { get; set; }

    public string EmpEmailEmpresa { get; set; }

    public int? CodigoPonche { get; set; }

    public decimal EmpDieta { get; set; }

    public string EmpNoLicencia { get; set; }

    public string EmpNotaLicencia { get; set; }

    public string EmpNombreEmergencia { get; set; }

    public string EmpTelEmergencia { get; set; }

    public string EmpDireccionEmergencia { get; set; }

    public string EmpAlergias { get; set; }

    public string EmpMedico { get; set; }

    public string EmpTelMedico { get; set; }

    public string EmpFoto { get; set; }

    public string EmpTelEmpresa { get; set; }

    public string? CenCodigo { get; set; }

    public string? EmpNss { get; set; }

    /// <summary>
    /// EmpPasaporte, EmpCategoriaLicencia and RequierePonche are short values, not bool, so they
    /// can hold numbers other than 0 and 1.
    /// </summary>
    public short EmpPasaporte { get; set; }

    public short EmpCategoriaLicencia { get; set; }

    /// <summary>
    /// Non-nullable DateOnly, so a row with no value set here still holds DateOnly.MinValue.
    /// </summary>
    public DateOnly EmpFechaLicencia { get; set; }

    public decimal DiasTrabajados { get; set; }

    public string? ClieCodigo { get; set; }

    public short RequierePonche { get; set; }

    public decimal EmpSalarioTrece { get; set; }

    public string? BancCodigo { get; set; }

    public string EmpNumerovisa { get; set; }

    public string EmpNumeropasaporte { get; set; }

    /// <summary>
    /// A required int here, while NomBonificacion keeps TipoNominaId as int?.
    /// </summary>
    public int TipoNominaId { get; set; }

    public int NomSerial { get; set; }

    public string CodHorario { get; set; }

    public string RepCodigo { get; set; }

    public string EmpleadoNotas { get; set; }

    /// <summary>
    /// Raw image bytes that are null until assigned; EmpFoto is a separate string, and neither is
    /// derived from the other.
    /// </summary>
    public byte[] EmpImagen { get; set; }

    public bool? EmpImprimirvolante { get; set; }

    public decimal MontoPagadoOtrosagentes { get; set; }

    public string IdentificadorCedula { get; set; }

    public int? IdHorario { get; set; }

    public int? IdTipoIdentificacion { get; set; }

    /// <summary>
    /// decimal? so null stays distinct from 0.
    /// </summary>
    public decimal? Ping { get; set; }

    public bool? PoncheMovil { get; set; }

    /// <summary>
    /// Plain bool that is false by default, whereas EmpImprimirvolante and PoncheMovil are bool?
    /// and can also be null.
    /// </summary>
    public bool IsAdministratorCore { get; set; }

    /// <summary>
    /// A char rather than a bool, so it can hold more states than PoncheMovil; it starts as char
    /// zero.
    /// </summary>
    public char PoncheMovilConfiguracion { get; set; }

    /// <summary>
    /// Each ICollection below starts as an empty List, so Add works on a new instance; assigning a
    /// new collection through the setter drops that list.
    /// </summary>
    public virtual ICollection<CapacitacionesEmpleado> CapacitacionesEmpleados { get; set; } = new List<CapacitacionesEmpleado>();

    /// <summary>
    /// Declared without ?, unlike the other single links, and has no initializer, so it starts as
    /// null even when CargoId holds a value.
    /// </summary>
    public virtual NomCargo Cargo { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    public virtual ICollection<Comisione> Comisiones { get; set; } = new List<Comisione>();

    public virtual ICollection<DescuentoSeguro> DescuentoSeguros { get; set; } = new List<DescuentoSeguro>();

    public virtual ICollection<DescuentosRecurrente> DescuentosRecurrentes { get; set; } = new List<DescuentosRecurrente>();

    public virtual ICollection<DetalleSaldoFavor> DetalleSaldoFavors { get; set; } = new List<DetalleSaldoFavor>();

    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();

    public virtual ICollection<EmpDiaLibre> EmpDiaLibres { get; set; } = new List<EmpDiaLibre>();

    public virtual ICollection<FacturasNomina> FacturasNominas { get; set; } = new List<FacturasNomina>();

    public virtual SisCiudade? IdCiudadNavigation { get; set; }

    public virtual EmpHorario? IdHorarioNavigation { get; set; }

    public virtual SisPaise? IdPaisNavigation { get; set; }

    public virtual SisProvincium? IdProvinciaNavigation { get; set; }

    public virtual SisSector? IdSectorNavigation { get; set; }

    public virtual TipoIdentificacion? IdTipoIdentificacionNavigation { get; set; }

    public virtual ICollection<IngresosRecurrente> IngresosRecurrentes { get; set; } = new List<IngresosRecurrente>();

    public virtual NomNacionalidade? Nacionalidad { get; set; }

    public virtual NomNivelesAcademico? Nivel { get; set; }

    public virtual ICollection<NomBonificacion> NomBonificacions { get; set; } = new List<NomBonificacion>();

    public virtual ICollection<NomEmpAmonestacione> NomEmpAmonestaciones { get; set; } = new List<NomEmpAmonestacione>();

    /// <summary>
    /// NomEmpAusencia is both the element type and the property name; each element carries its own
    /// EmpCod and NomEmpleado back-reference.
    /// </summary>
    public virtual ICollection<NomEmpAusencia> NomEmpAusencia { get; set; } = new List<NomEmpAusencia>();

    public virtual ICollection<NomEmpSancione> NomEmpSanciones { get; set; } = new List<NomEmpSancione>();

    public virtual ICollection<NomEmpleadoEmpHorario> NomEmpleadoEmpHorarios { get; set; } = new List<NomEmpleadoEmpHorario>();

    public virtual ICollection<NomEmpleadoPoncheLocalizacion> NomEmpleadoPoncheLocalizacions { get; set; } = new List<NomEmpleadoPoncheLocalizacion>();

    public virtual ICollection<NomEmppermiso> NomEmppermisos { get; set; } = new List<NomEmppermiso>();

    public virtual ICollection<NomEmpsueldo> NomEmpsueldos { get; set; } = new List<NomEmpsueldo>();

    /// <summary>
    /// The NomHoras collections (Dobles, Extras, Feriada, Nocturnas, Normales) are independent
    /// lists, so adding to one does not affect the others.
    /// </summary>
    public virtual ICollection<NomHorasDoble> NomHorasDobles { get; set; } = new List<NomHorasDoble>();

    public virtual ICollection<NomHorasExtra> NomHorasExtras { get; set; } = new List<NomHorasExtra>();

    public virtual ICollection<NomHorasFeriada> NomHorasFeriada { get; set; } = new List<NomHorasFeriada>();

    public virtual ICollection<NomHorasNocturna> NomHorasNocturnas { get; set; } = new List<NomHorasNocturna>();

    public virtual ICollection<NomHorasNormale> NomHorasNormales { get; set; } = new List<NomHorasNormale>();

    public virtual ICollection<NomLicenciasMedica> NomLicenciasMedicas { get; set; } = new List<NomLicenciasMedica>();

    /// <summary>
    /// A single optional object rather than a collection, so at most one NomLiquidacion is
    /// reachable from an employee through this property.
    /// </summary>
    public virtual NomLiquidacion? NomLiquidacion { get; set; }

    public virtual ICollection<NomPonch> NomPonches { get; set; } = new List<NomPonch>();

    public virtual ICollection<NomPonchex> NomPonchexes { get; set; } = new List<NomPonchex>();

    public virtual ICollection<NomPrestamo> NomPrestamos { get; set; } = new List<NomPrestamo>();

    public virtual ICollection<NomRegalium> NomRegalia { get; set; } = new List<NomRegalium>();

    /// <summary>
    /// Like NomLiquidacion it is one optional object, while DetalleSaldoFavors and SaldoFavorIsrs
    /// are collections.
    /// </summary>
    public virtual NomSaldoFavor? NomSaldoFavor { get; set; }

    public virtual ICollection<NomSolicitudVacacione> NomSolicitudVacaciones { get; set; } = new List<NomSolicitudVacacione>();

    public virtual ICollection<NomVacacione> NomVacaciones { get; set; } = new List<NomVacacione>();

    public virtual ICollection<OtrosDescuento> OtrosDescuentos { get; set; } = new List<OtrosDescuento>();

    public virtual ICollection<OtrosIngreso> OtrosIngresos { get; set; } = new List<OtrosIngreso>();

    public virtual ICollection<PrestamosPago> PrestamosPagos { get; set; } = new List<PrestamosPago>();

    public virtual ICollection<Reconocimiento> Reconocimientos { get; set; } = new List<Reconocimiento>();

    public virtual ICollection<SaldoFavorIsr> SaldoFavorIsrs { get; set; } = new List<SaldoFavorIsr>();
}
