using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class NomEmpleado
{
    /// <summary>
    /// Read back space-padded to 4 characters. Lookups by company code against values from varchar
    /// columns need the padding to match.
    /// </summary>
    public string CiaCodigo { get; set; } = null!;

    /// <summary>
    /// Read back space-padded to 6 characters.
    /// </summary>
    public string EmpCod { get; set; } = null!;

    public int? AdmFondosId { get; set; }

    public int? AdmRiesgoId { get; set; }

    public int? AseguradoraId { get; set; }

    /// <summary>
    /// Codigo Banco Comercial
    /// </summary>
    public string? BancCodigo { get; set; }

    public int? CargoId { get; set; }

    public string? CenCodigo { get; set; }

    public string? ClieCodigo { get; set; }

    public string? CodHorario { get; set; }

    public int? CodigoPonche { get; set; }

    public string DepCodigo { get; set; } = null!;

    public decimal DiasTrabajados { get; set; }

    public char EmpAct { get; set; }

    public decimal EmpAcumulado { get; set; }

    public string EmpAfp { get; set; } = null!;

    public decimal EmpAhorros { get; set; }

    public string EmpAlergias { get; set; } = null!;

    public string EmpApellidos { get; set; } = null!;

    public decimal EmpBalacumulado { get; set; }

    public decimal EmpBalahorros { get; set; }

    public decimal EmpBalf { get; set; }

    public decimal EmpBalp { get; set; }

    public decimal EmpBalpcoop { get; set; }

    public string EmpCargo { get; set; } = null!;

    public int? EmpCarnet { get; set; }

    public short EmpCategoriaLicencia { get; set; }

    public string EmpCed { get; set; } = null!;

    public string EmpCelular { get; set; } = null!;

    public string EmpCiu { get; set; } = null!;

    public decimal EmpComision { get; set; }

    public decimal EmpCoopotro { get; set; }

    public string? EmpCtaprest { get; set; }

    public string? EmpCtasmed { get; set; }

    public string? EmpCuenban { get; set; }

    /// <summary>
    /// Campo anterior emp_descvar fue cambiado al nuevo nombre para descontar fijo el valor de ISR
    /// </summary>
    public decimal EmpDescFijoIsr { get; set; }

    public decimal EmpDesco { get; set; }

    public decimal EmpDesf { get; set; }

    public decimal EmpDesp { get; set; }

    public decimal EmpDespcoop { get; set; }

    public decimal EmpDessuper { get; set; }

    public string EmpDial { get; set; } = null!;

    public decimal EmpDieta { get; set; }

    public string EmpDir { get; set; } = null!;

    public string EmpDireccionEmergencia { get; set; } = null!;

    public string EmpEmail { get; set; } = null!;

    public string EmpEmail2 { get; set; } = null!;

    public string EmpEmailEmpresa { get; set; } = null!;

    public string EmpEstcivil { get; set; } = null!;

    public string EmpEstr { get; set; } = null!;

    public string EmpFax { get; set; } = null!;

    /// <summary>
    /// Not nullable and defaults to now() in the database; a default(DateOnly) value is omitted on
    /// insert, so the current date is stored.
    /// </summary>
    public DateOnly EmpFechaLicencia { get; set; }

    public DateOnly EmpFechai { get; set; }

    public DateOnly? EmpFechan { get; set; }

    public DateOnly? EmpFechas { get; set; }

    public DateOnly? EmpFeciniv { get; set; }

    public DateOnly? EmpFecvac { get; set; }

    public string EmpFlota { get; set; } = null!;

    public string EmpFoto { get; set; } = null!;

    public decimal EmpHe { get; set; }

    public decimal EmpHn { get; set; }

    public string? EmpHorae { get; set; }

    public string? EmpHorae2 { get; set; }

    public string EmpHoras { get; set; } = null!;

    public string EmpHoras2 { get; set; } = null!;

    public byte[]? EmpImagen { get; set; }

    /// <summary>
    /// Null on insert lets the database default true apply.
    /// </summary>
    public bool? EmpImprimirvolante { get; set; }
    
    
    public decimal EmpIncentivo { get; set; }

    public decimal EmpIncentivof { get; set; }

    public decimal EmpIncentivov { get; set; }

    public int? EmpLlave { get; set; }

    public string EmpLugnac { get; set; } = null!;

    public string EmpMedico { get; set; } = null!;

    public string? EmpNacio { get; set; }

    public string EmpNiv { get; set; } = null!;

    public string EmpNoLicencia { get; set; } = null!;

    public string EmpNom { get; set; } = null!;

    public string EmpNombreEmergencia { get; set; } = null!;

    public string EmpNombres { get; set; } = null!;

    public string EmpNota { get; set; } = null!;

    public string EmpNotaLicencia { get; set; } = null!;

    public string? EmpNss { get; set; }

    /// <summary>
    /// Numero de pasaporte del empleado.
    /// </summary>
    public string EmpNumeropasaporte { get; set; } = null!;

    /// <summary>
    /// Numero de visa del empleado.
    /// </summary>
    public string EmpNumerovisa { get; set; } = null!;

    public decimal EmpPage { get; set; }

    public decimal EmpPagh { get; set; }

    public decimal EmpPagos { get; set; }

    public string EmpPais { get; set; } = null!;

    public short EmpPasaporte { get; set; }

    public string EmpProvincia { get; set; } = null!;

    public DateOnly? EmpRegreso { get; set; }

    public decimal EmpSalarioTrece { get; set; }

    public string EmpSector { get; set; } = null!;

    public char EmpSex { get; set; }

    public decimal EmpSmed { get; set; }

    public string? EmpSsn { get; set; }

    public decimal EmpSue { get; set; }

    public short? EmpSupervisor { get; set; }

    public string? EmpTel { get; set; }

    public string EmpTelEmergencia { get; set; } = null!;

    public string EmpTelEmpresa { get; set; } = null!;

    public string EmpTelMedico { get; set; } = null!;

    public decimal EmpThe { get; set; }

    public decimal EmpThn { get; set; }

    public string EmpTiponom { get; set; } = null!;

    public string EmpTipopag { get; set; } = null!;

    public char EmpTrabvac { get; set; }

    public decimal EmpVehiculo { get; set; }

    /// <summary>
    /// Nota del empleado
    /// </summary>
    public string EmpleadoNotas { get; set; } = null!;

    public int? IdCiudad { get; set; }

    public int? IdHorario { get; set; }

    public int? IdPais { get; set; }

    public int? IdProvincia { get; set; }

    /// <summary>
    /// Non-nullable, so a missing blood type reads as 0.
    /// </summary>
    public int IdSangre { get; set; }

    public int? IdSector { get; set; }

    public int? IdTipoIdentificacion { get; set; }

    public string IdentificadorCedula { get; set; } = null!;

    /// <summary>
    /// Monto utilizado para almacenar ingresos pagadospor otros agentes, para calcular ISR
    /// </summary>
    public decimal MontoPagadoOtrosagentes { get; set; }

    public int? NacionalidadId { get; set; }

    public int? NivelId { get; set; }

    /// <summary>
    /// Assigned by the database on insert.
    /// </summary>
    public int NomSerial { get; set; }

    /// <summary>
    /// Centro de Costo
    /// </summary>
    public string? Numcen { get; set; }

    public decimal? Ping { get; set; }

    public bool? PoncheMovil { get; set; }

    public bool? PoncheMovilGeolocalizacion { get; set; }

    public string ProCod { get; set; } = null!;

    public string RepCodigo { get; set; } = null!;

    /// <summary>
    /// Inserting 0 stores 1, because EF omits the CLR default and the database default applies.
    /// </summary>
    public short RequierePonche { get; set; }

    /// <summary>
    /// Tipo Nomina ID
    /// </summary>
    public int TipoNominaId { get; set; }

    /// <summary>
    /// detalle rows of this employee across all payroll runs.
    /// </summary>
    public virtual ICollection<Detalle> Detalles { get; set; } = new List<Detalle>();
}
