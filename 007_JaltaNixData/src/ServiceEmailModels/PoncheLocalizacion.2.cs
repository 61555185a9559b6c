using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class PoncheLocalizacion
{
    public int LocationId { get; set; }

    /// <summary>
    /// Stored with 6 decimals; together with Longitude it must be unique.
    /// </summary>
    public decimal Latitude { get; set; }

    public byte[]? LocImage { get; set; }

    /// <summary>
    /// location
    /// </summary>
    public string Location { get; set; } = null!;

    /// <summary>
    /// location_name
    /// </summary>
    public string LocationName { get; set; } = null!;

    public decimal Longitude { get; set; }
}
