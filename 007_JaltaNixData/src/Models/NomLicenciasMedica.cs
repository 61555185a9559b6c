/*
 * Mutable record of one leave entry for an employee: several DateOnly dates, a required type
 * reference, free-text fields, day counts and a flag, plus a list of attachment records that point
 * back to it through IdLicencia.
 */
using System;
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class NomLicenciasMedica
{
    public string? CiaCodigo { get; set; }

    public string? EmpCod { get; set; }

    public DateOnly LicFechaAdd { get; set; }

    public DateOnly LicFechaInicial { get; set; }

    public int IdTipoLicencia { get; set; }

    public DateOnly LicFechaFinal { get; set; }

    public string? LicAutorizada { get; set; }

    public string? LicMedico { get; set; }

    public string? LicReferencia { get; set; }

    public string? LicNota { get; set; }

    public int IdLicencia { get; set; }

    /// <summary>
    /// Decimal, so part days such as 0.5 fit, while the int count below holds whole days only.
    /// </summary>
    public decimal LicDias { get; set; }

    public int LicDiasOrigen { get; set; }

    public bool EsHospitalaria { get; set; }

    public DateOnly LicFechaEfectiva { get; set; }

    public decimal LicDiasPagoInicio { get; set; }

    public decimal LicDiasPagoRegreso { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    /// <summary>
    /// Starts null despite its non-nullable type; assign it before reading.
    /// </summary>
    public virtual NomTiposLicenciasMedica IdTipoLicenciaNavigation { get; set; } = null!;

    public virtual NomEmpleado? NomEmpleado { get; set; }

    /// <summary>
    /// Starts as an empty List, so a new instance can take attachments with Add and no null check.
    /// </summary>
    public virtual ICollection<NomLicenciasMedicasAnexo> NomLicenciasMedicasAnexos { get; set; } = new List<NomLicenciasMedicasAnexo>();
}
