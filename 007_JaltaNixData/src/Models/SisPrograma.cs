/*
 * Holds a SisCodigo and PrgCodigo pair with optional text fields, and an optional link to a
 * Pantalla through the int? PantallaId.
 */
namespace JaltaNix.Data.Models;

public class SisPrograma
{
    public string SisCodigo { get; set; } = null!;

    public int? PantallaId { get; set; }

    /// <summary>
    /// Has no initializer, so it is null on a new instance until assigned.
    /// </summary>
    public Pantalla Pantalla { get; set; }

    public string PrgCodigo { get; set; } = null!;

    public string? PrgMenu { get; set; }

    public string? PrgNombre { get; set; }

    /// <summary>
    /// PrgCrear through PrgAnular are string? here but char in SisMovPrg, so they hold null rather
    /// than '\0' when absent.
    /// </summary>
    public string? PrgCrear { get; set; }

    public string? PrgModificar { get; set; }

    public string? PrgImprimir { get; set; }

    public string? PrgBorrar { get; set; }

    public string? PrgAnular { get; set; }

    public string? PrgInicio { get; set; }

    public string? PrgTermino { get; set; }

    public string? PrgStatus { get; set; }

    public string? PrgTipo { get; set; }

    public string? Cajero { get; set; }

    public string? PrgNotas { get; set; }
}
