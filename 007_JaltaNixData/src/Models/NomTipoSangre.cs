/*
 * Minimal lookup pair: an int id and a required name that starts null until set.
 */
namespace JaltaNix.Data.Models;

public partial class NomTipoSangre
{
    public int IdSangre { get; set; }

    public string SanNombre { get; set; } = null!;
}
