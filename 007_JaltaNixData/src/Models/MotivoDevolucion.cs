/*
 * Holds one MotivoDevolucion with a description, two bool flags and an IdTipo value alongside its
 * TipoMotivoDevolucion navigation.
 */
namespace JaltaNix.Data.Models;

public partial class MotivoDevolucion
{
    public int Id { get; set; }

    public string Descripcion { get; set; } = null!;

    public int IdTipo { get; set; }
    public bool DevolucionCompleta { get; set; }
    public bool Estado { get; set; }

    public virtual TipoMotivoDevolucion IdTipoNavigation { get; set; } = null!;
}
