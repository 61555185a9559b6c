/*
 * Holds settings for one CiaCodigo as char and short options, string? codes and bool flags.
 * CiaCodigoNavigation leads back to a SisCompania, whose SisConfiguras collection has this type.
 */
namespace JaltaNix.Data.Models;

public class SisConfigura
{
    public string CiaCodigo { get; set; } = null!;

    public string? Sisnumper { get; set; }

    /// <summary>
    /// Cntprimera, Cntcierre and Cntdiftracod are char flags that default to '\0' until set.
    /// </summary>
    public char Cntprimera { get; set; }

    public char Cntcierre { get; set; }

    public string? Cntcuenta6 { get; set; }

    public char Cntdiftracod { get; set; }

    /// <summary>
    /// ConfRegtrperant, CriterioBusqueda and TipoBusqueda are short, so they can encode more than
    /// two choices.
    /// </summary>
    public short ConfRegtrperant { get; set; }

    public string? Cntnumper { get; set; }

    public string? Cntenvia { get; set; }

    public string? Cntrecibe { get; set; }

    public bool Validarbancosolicitud { get; set; }

    public bool Confnumerock { get; set; }

    public bool ImpdocPredeterminado { get; set; }

    public bool FecmonSolcheque { get; set; }

    public string? Ctaganper { get; set; }

    public string? Ctautilret { get; set; }

    public string? Ctarectant { get; set; }

    public string? Ctaresejer { get; set; }

    public string? Ctacxpsupl { get; set; }

    public string? CuenBonifcompras { get; set; }

    public bool CodicueDeposito { get; set; }

    public bool CodificarSuplidor { get; set; }

    public bool MostrarPlantillaConcepto { get; set; }

    public bool UsarDetEfectivoCkDepositos { get; set; }

    /// <summary>
    /// The only nullable bool here. Null is a third state, distinct from false.
    /// </summary>
    public bool? NousarValacumEr { get; set; }

    public short CriterioBusqueda { get; set; }

    public short TipoBusqueda { get; set; }

    public bool VisualizarAuxiliar { get; set; }

    public bool PermitirRegistrarEdBanco { get; set; }

    public virtual SisCompania CiaCodigoNavigation { get; set; } = null!;
}
