/*
 * Holds a set of Adm-prefixed text fields and required Ciudad and Nacionalidad links, each stored
 * both as an int id and as a navigation object.
 */
namespace JaltaNix.Data.Models;

public partial class NomConfLiquidacionInfo
{
    public string AdmNombre { get; set; } = null!;

    public int NacionalidadId { get; set; }

    public string AdmEstadoCivil { get; set; } = null!;

    public int CiudadId { get; set; }

    public string AdmCedula { get; set; } = null!;

    public string AdmDireccion { get; set; } = null!;

    public int Id { get; set; }

    public virtual SisCiudade Ciudad { get; set; } = null!;

    public virtual NomNacionalidade Nacionalidad { get; set; } = null!;
}
