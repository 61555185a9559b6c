/*
 * Holds one Cntsolite line with the same fields as Cntreite, except Nomina, CntSerial, Estado,
 * Departamento and Proyecto, and adds its own IdCntsolite. Unlike Cntreite it has no SisCompania
 * reference, so only the CiaCodigo string ties it to a company.
 */
namespace JaltaNix.Data.Models;

public partial class Cntsolite
{
    public string CiaCodigo { get; set; } = null!;

    public string Pertra { get; set; } = null!;

    public string Lottra { get; set; } = null!;

    public string Tiptra { get; set; } = null!;

    public string Doctra { get; set; } = null!;

    public string Diatra { get; set; } = null!;

    public string Cuecue { get; set; } = null!;

    public decimal Debite { get; set; }

    public decimal Creite { get; set; }

    public char Obsite { get; set; }

    public char Colite { get; set; }

    public string Ccoite { get; set; } = null!;

    public string Numaux { get; set; } = null!;

    public string Numcen { get; set; } = null!;

    public char Tipaux { get; set; }

    public char Pase { get; set; }

    public string Detite { get; set; } = null!;

    public char Tipcod { get; set; }

    public int? IdProyecto { get; set; }

    public int? IdDivision { get; set; }

    public int? IdSucursal { get; set; }

    public int? IdSegundamoneda { get; set; }

    public decimal? DebitoSegundamoneda { get; set; }

    public decimal? CreditoSegundamoneda { get; set; }

    public int? IdMonedaextranjera { get; set; }

    public decimal? DebitoMonedaextranjera { get; set; }

    public decimal? CreditoMonedaextranjera { get; set; }

    /// <summary>
    /// An integer id found only on this class. A fresh instance holds 0 until it is assigned.
    /// </summary>
    public int IdCntsolite { get; set; }
}
