/*
 * Holds seven char flags alongside UsuaItem, CiaCodigo, PrgSistema, PrgCodigo and SisCodigo, with
 * no navigation properties.
 */
namespace JaltaNix.Data.Models;

public class SisMovPrg
{
    public decimal UsuaItem { get; set; }

    public string CiaCodigo { get; set; } = null!;

    public string PrgSistema { get; set; } = null!;

    public string PrgCodigo { get; set; } = null!;

    public string SisCodigo { get; set; } = null!;

    /// <summary>
    /// These Prg flags are char here, whereas SisPrograma declares the same-named fields as
    /// string?, so values need converting between the two.
    /// </summary>
    public char PrgCrear { get; set; }

    public char PrgModificar { get; set; }

    public char PrgImprimir { get; set; }

    public char PrgBorrar { get; set; }

    public char PrgAnular { get; set; }

    public char PrgAcceso { get; set; }

    public char PrgConsultar { get; set; }
}
