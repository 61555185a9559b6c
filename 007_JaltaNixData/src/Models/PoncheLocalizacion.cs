/*
 * Entity for a named location with a location text, decimal latitude and longitude, an optional
 * image, and the NomEmpleadoPoncheLocalizacion rows linked to it.
 */
using System.Collections.Generic;

namespace JaltaNix.Data.Models;

public partial class PoncheLocalizacion
{
    public int LocationId { get; set; }

    public string LocationName { get; set; } = null!;

    public string Location { get; set; } = null!;

    public decimal Latitude { get; set; }

    public decimal Longitude { get; set; }

    public byte[]? LocImage { get; set; }

    public virtual ICollection<NomEmpleadoPoncheLocalizacion> NomEmpleadoPoncheLocalizacions { get; set; } = new List<NomEmpleadoPoncheLocalizacion>();
}
