/*
 * Holds one NomConfarchbanco entry with a required BancCodigo, optional strings, an optional
 * IdLayout, and links to a SisCompania and a CxcBanco.
 */
namespace JaltaNix.Data.Models;

public partial class NomConfarchbanco
{
    public string BancCodigo { get; set; } = null!;

    public string? CiaCodigo { get; set; }

    public string? CodBancodestino { get; set; }

    public string? Correo { get; set; }

    public string? IdCiaBanco { get; set; }

    public string? SecEnvio { get; set; }

    public string? CuentaBancaria { get; set; }

    public int? IdLayout { get; set; }

    public string? Metodo { get; set; }

    public virtual SisCompania? CiaCodigoNavigation { get; set; }

    /// <summary>
    /// Unlike CiaCodigoNavigation it is not declared nullable and has no initializer, so it is null
    /// on a new instance.
    /// </summary>
    public virtual CxcBanco CxcBanco { get; set; }
}
