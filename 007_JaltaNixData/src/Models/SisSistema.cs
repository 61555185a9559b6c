/*
 * Holds a per-company row under SisCodigo, the same string field that SisMovSis, SisMovPrg and
 * SisPrograma carry. It has text settings, two optional DateOnly values, an int SisOrden and an
 * optional link to a Modulo through ModuloId.
 */
using System;

namespace JaltaNix.Data.Models;

public class SisSistema
{
    public string CiaCodigo { get; set; } = null!;

    public string SisCodigo { get; set; } = null!;

    public string? SisNombre { get; set; }

    public string? SisDatos { get; set; }

    public string? SisSistemaField { get; set; }

    public string? SisDatosm { get; set; }

    public string? SisEjecutar { get; set; }

    public string? SisImagen { get; set; }

    public DateOnly? SisInstalacion { get; set; }

    public DateOnly? SisExpira { get; set; }

    /// <summary>
    /// Text here, whereas SisCompania's CiaStatusExpira is a char.
    /// </summary>
    public string? SisStatusExpira { get; set; }

    public string? SisStatus { get; set; }

    public int SisOrden { get; set; }

    public int? ModuloId { get; set; }

    /// <summary>
    /// Has no initializer, so it is null on a new instance until assigned.
    /// </summary>
    public Modulo Modulo { get; set; }
}
