/*
 * Holds one Compania's optional int ActivarControlExistencia setting, linked through IdCompania.
 */
namespace JaltaNix.Data.Models;

public partial class ConfiguracionInv
{
    public int IdCompania { get; set; }

    public int? ActivarControlExistencia { get; set; }

    public virtual Compania IdCompaniaNavigation { get; set; } = null!;
}
