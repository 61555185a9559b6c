using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class NomEmpleado
{
    /// <summary>
    /// CiaCodigo and ProCod are the only strings that must be present, apart from EmpSsn. EmpCod
    /// can be null even though pay detail rows refer to it.
    /// Read back space-padded to 4 characters. Lookups by company code against values from varchar
    /// columns need the padding to match.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    public string ProCod { get; set; } = null!;

    /// <summary>
    /// Read back space-padded to 6 characters.
    /// </summary>
    public string EmpCod { get; set; } = null!;

    public string EmpApellidos { get; set; } = null!;

    public string EmpNombres { get; set; } = null!;

    /// <summary>
    /// EmpNom is its own field and is not built from EmpNombres and EmpApellidos here, so the two
    /// can drift apart.
    /// </summary>
    public string EmpNom { get; set; } = null!;

    public string EmpDir { get; set; } = null!;

    public string EmpCiu { get; set; } = null!;

    public string EmpCed { get; set; } = null!;

    public string EmpLugnac { get; set; } = null!;

    public DateOnly? EmpFechan { get; set; }

    public string? EmpNacio { get; set; }

    /// <summary>
    /// Hire date is required. Birth date, exit date and vacation dates are all nullable.
    /// </summary>
    public DateOnly EmpFechai { get; set; }

    public DateOnly? EmpFechas { get; set; }

    public string DepCodigo { get; set; } = null!;

    public string EmpCargo { get; set; } = null!;

    public string? EmpTel { get; set; }

    public string EmpNiv { get; set; } = null!;

    public string EmpEstr { get; set; } = null!;

    /// <summary>
    /// EmpSex, EmpTrabvac and EmpAct are single-character flags whose values are not set by this
    /// class.
    /// </summary>
    public char EmpSex { get; set; }

    public decimal EmpSmed { get; set; }

    public string EmpEstcivil { get; set; } = null!;

    /// <summary>
    /// EmpSue is the current salary. Pay detail rows keep their own copy for each run.
    /// </summary>
    public decimal EmpSue { get; set; }

    public string? EmpSsn { get; set; }

    /// <summary>
    /// The Desp/Balp, Desf/Balf, Despcoop/Balpcoop and Ahorros/Balahorros fields come in pairs of a
    /// deduction and a running balance. Nothing here keeps each pair consistent.
    /// </summary>
    public decimal EmpDesp { get; set; }

    public decimal EmpBalp { get; set; }

    public decimal EmpDesf { get; set; }

    public decimal EmpBalf { get; set; }

    public decimal EmpDesco { get; set; }

    public string EmpTiponom { get; set; } = null!;

    public string EmpTipopag { get; set; } = null!;

    public string? EmpCuenban { get; set; }

    public string EmpAfp { get; set; } = null!;

    public string EmpNota { get; set; } = null!;

    public decimal EmpPagh { get; set; }

    public decimal EmpPage { get; set; }

    /// <summary>
    /// Shift times are stored as free text, not as time types, so parsing and validating them is
    /// left to the caller.
    /// </summary>
    public string? EmpHorae { get; set; }

    public string EmpHoras { get; set; } = null!;

    public string? EmpHorae2 { get; set; }

    public string EmpHoras2 { get; set; } = null!;

    public char EmpTrabvac { get; set; }

    public DateOnly? EmpFeciniv { get; set; }

    public DateOnly? EmpRegreso { get; set; }

    public string EmpDial { get; set; } = null!;

    public decimal EmpIncentivo { get; set; }

    public decimal EmpAcumulado { get; set; }

    public string? EmpCtasmed { get; set; }

    public string? EmpCtaprest { get; set; }

    public decimal EmpPagos { get; set; }

    public string EmpProvincia { get; set; } = null!;

    public string EmpSector { get; set; } = null!;

    public decimal EmpDespcoop { get; set; }

    public decimal EmpBalpcoop { get; set; }

    public decimal EmpAhorros { get; set; }

    public decimal EmpBalahorros { get; set; }

    public decimal EmpIncentivof { get; set; }

    public char EmpAct { get; set; }

    /// <summary>
    /// Campo anterior emp_descvar fue cambiado al nuevo nombre para descontar fijo el valor de ISR
    /// </summary>
    public decimal EmpDescFijoIsr { get; set; }

    public decimal EmpIncentivov { get; set; }

    public decimal EmpVehiculo { get; set; }

    public DateOnly? EmpFecvac { get; set; }

    public string EmpPais { get; set; } = null!;

    /// <summary>
    /// Centro de Costo
    /// </summary>
    public string? Numcen { get; set; }

    public decimal EmpHn { get; set; }

    public decimal EmpHe { get; set; }

    public decimal EmpThn { get; set; }

    public decimal EmpThe { get; set; }

    /// <summary>
    /// There are several contact email fields, and which one is used for mailing is decided outside
    /// this class.
    /// </summary>
    public string EmpEmail { get; set; } = null!;

    public string EmpEmail2 { get; set; } = null!;

    public string EmpCelular { get; set; } = null!;

    public string EmpFlota { get; set; } = null!;

    public string EmpFax { get; set; } = null!;

    public string EmpEmailEmpresa { get; set; } = null!;

    /// <summary>
    /// IdSangre is a required int, while the other lookup ids below are nullable.
    /// Non-nullable, so a missing blood type reads as 0.
    /// </summary>
    public int IdSangre { get; set; }

    public short? EmpSupervisor { get; set; }

    public string EmpNoLicencia { get; set; } = null!;

    public string EmpNotaLicencia { get; set; } = null!;

    public string EmpNombreEmergencia { get; set; } = null!;

    public string EmpTelEmergencia { get; set; } = null!;

    public string EmpDireccionEmergencia { get; set; } = null!;

    public string EmpAlergias { get; set; } = null!;

    public string EmpMedico { get; set; } = null!;

    public string EmpTelMedico { get; set; } = null!;

    public string EmpFoto { get; set; } = null!;

    public decimal EmpComision { get; set; }

    public decimal EmpDessuper { get; set; }

    public decimal EmpCoopotro { get; set; }

    public decimal EmpBalacumulado { get; set; }

    public string EmpTelEmpresa { get; set; } = null!;

    /// <summary>
    /// Codigo Banco Comercial
    /// </summary>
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

    /// <summary>
    /// Numero de visa del empleado.
    /// </summary>
    public string EmpNumerovisa { get; set; } = null!;

    /// <summary>
    /// Numero de pasaporte del empleado.
    /// </summary>
    public string EmpNumeropasaporte { get; set; } = null!;

    public int? CodigoPonche { get; set; }

    public string RepCodigo { get; set; } = null!;

    public string? CenCodigo { get; set; }

    public decimal EmpDieta { get; set; }

    /// <summary>
    /// Nota del empleado
    /// </summary>
    public string EmpleadoNotas { get; set; } = null!;

    public string? EmpNss { get; set; }

    /// <summary>
    /// EmpPasaporte, EmpCategoriaLicencia and RequierePonche are shorts used as codes or flags, not
    /// counts.
    /// </summary>
    public short EmpPasaporte { get; set; }

    public short EmpCategoriaLicencia { get; set; }

    /// <summary>
    /// The licence date is required even when the employee has no licence number.
    /// Not nullable and defaults to now() in the database; a default(DateOnly) value is omitted on
    /// insert, so the current date is stored.
    /// </summary>
    public DateOnly EmpFechaLicencia { get; set; }

    public decimal DiasTrabajados { get; set; }

    public string? ClieCodigo { get; set; }

    /// <summary>
    /// Inserting 0 stores 1, because EF omits the CLR default and the database default applies.
    /// </summary>
    public short RequierePonche { get; set; }

    public decimal EmpSalarioTrece { get; set; }

    /// <summary>
    /// A required pay-run type. Each employee belongs to exactly one.
    /// Tipo Nomina ID
    /// </summary>
    public int TipoNominaId { get; set; }

    public string? CodHorario { get; set; }

    /// <summary>
    /// EmpImagen holds the photo bytes inline, apart from the EmpFoto string, so loading the whole
    /// entity pulls the image too.
    /// </summary>
    public byte[]? EmpImagen { get; set; }

    /// <summary>
    /// Assigned by the database on insert.
    /// </summary>
    public int NomSerial { get; set; }

    /// <summary>
    /// Nullable bool: null is a third state, separate from false.
    /// Null on insert lets the database default true apply.
    /// </summary>
    public bool? EmpImprimirvolante { get; set; }

    /// <summary>
    /// Monto utilizado para almacenar ingresos pagadospor otros agentes, para calcular ISR
    /// </summary>
    public decimal MontoPagadoOtrosagentes { get; set; }

    public string IdentificadorCedula { get; set; } = null!;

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

    /// <summary>
    /// detalle rows of this employee across all payroll runs.
    /// </summary>
    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();
}
