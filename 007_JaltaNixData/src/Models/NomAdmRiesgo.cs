/*
 * Holds an int id and a required name string, shaped like NomAdmFondosp.
 */
namespace JaltaNix.Data.Models;

public partial class NomAdmRiesgo
{
    public int AdmRiesgoId { get; set; }

    public string AdmRiesgoNombre { get; set; } = null!;
}
