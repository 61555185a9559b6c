/*
 * Holds an int id and a required name string.
 */
namespace JaltaNix.Data.Models;

public partial class NomAdmFondosp
{
    public int AdmFondosId { get; set; }

    public string AdmFondoNombre { get; set; } = null!;
}
