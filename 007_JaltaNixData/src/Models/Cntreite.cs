/*
 * Holds one Cntreite line identified by the same Pertra, Lottra, Tiptra, Doctra and Diatra fields
 * that Cntretra and Cntsolite use. It carries a Cuecue with Debite and Creite amounts, assorted
 * single-char codes and text, and optional IdProyecto, IdDivision and IdSucursal. It also holds
 * two further groups of id, debit and credit values.
 */
namespace JaltaNix.Data.Models;

public partial class Cntreite
{
    public string CiaCodigo { get; set; } = null!;

    public string Pertra { get; set; } = null!;

    public string Lottra { get; set; } = null!;

    public string Tiptra { get; set; } = null!;

    public string Doctra { get; set; } = null!;

    public string Diatra { get; set; } = null!;

    public string Cuecue { get; set; } = null!;

    /// <summary>
    /// Debite and Creite are separate non-nullable decimals, and nothing in this class stops both
    /// from being nonzero on the same line.
    /// </summary>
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

    public char Nomina { get; set; }

    public int CntSerial { get; set; }

    public char Estado { get; set; }

    public string Departamento { get; set; } = null!;

    public string Proyecto { get; set; } = null!;

    public int? IdProyecto { get; set; }

    public int? IdDivision { get; set; }

    public int? IdSucursal { get; set; }

    /// <summary>
    /// The Segundamoneda and Monedaextranjera groups are all nullable, so a line can leave them
    /// unset, and null stays distinct from a zero amount.
    /// </summary>
    public int? IdSegundamoneda { get; set; }

    public decimal? DebitoSegundamoneda { get; set; }

    public decimal? CreditoSegundamoneda { get; set; }

    public int? IdMonedaextranjera { get; set; }

    public decimal? DebitoMonedaextranjera { get; set; }

    public decimal? CreditoMonedaextranjera { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
