/*
 * Holds one CxcVendedore record per company and VendCodigo, with contact strings, commission,
 * discount and price values, and optional sequence strings. It has no navigation properties, so
 * EmpCod, AlmaCodigo and IdSupervisor are plain values that nothing here checks.
 */
namespace JaltaNix.Data.Models;

public class CxcVendedore
{
    public string CiaCodigo { get; set; } = null!;

    public string VendCodigo { get; set; } = null!;

    public string VendNombre { get; set; } = null!;

    public string VendDireccion { get; set; } = null!;

    public string VendTelefono { get; set; } = null!;

    public string VendBeeper { get; set; } = null!;

    public decimal VendComision { get; set; }

    /// <summary>
    /// VendEstado is a decimal rather than a short or bool, so it can hold fractions. Comparisons
    /// use decimal equality, where 1m == 1.0m is true.
    /// </summary>
    public decimal VendEstado { get; set; }

    public short? VendTipo { get; set; }

    public string Usuario { get; set; } = null!;

    public string UsuaFecha { get; set; } = null!;

    public string EmpCod { get; set; } = null!;

    public string VendClave { get; set; } = null!;

    public bool? VendPormayor { get; set; }

    public decimal VendDescuento { get; set; }

    public short VendTipoventa { get; set; }

    public string? AlmaCodigo { get; set; }

    public decimal VendPrecio { get; set; }

    public string? VendSecuenciaRi { get; set; }

    public string? VendSecuenciaPedidos { get; set; }

    public string? VendSecuenciaNc { get; set; }

    public string? VendSecuenciaSolCredito { get; set; }

    public string? VendSecuenciaVisitas { get; set; }

    public string? VendSecuenciaTiposVisitas { get; set; }

    /// <summary>
    /// IdSupervisor and IdParametrocomision are non-nullable ints, so absence cannot be stored as
    /// null and reads as 0.
    /// </summary>
    public int IdSupervisor { get; set; }

    public int IdParametrocomision { get; set; }

    public string? LinkFotoVendedor { get; set; }
}
