/*
 * Named location with decimal coordinates and an optional image stored as raw bytes.
 */
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Data.ServiceEmailModels;

public partial class PoncheLocalizacion
{
    public int LocationId { get; set; }

    /// <summary>
    /// location_name
    /// </summary>
    public string LocationName { get; set; } = null!;

    /// <summary>
    /// location
    /// </summary>
    public string Location { get; set; } = null!;

    /// <summary>
    /// Decimal keeps the stored coordinate digits exactly; nothing here checks latitude or
    /// longitude ranges.
    /// </summary>
    public decimal Latitude { get; set; }

    public decimal Longitude { get; set; }

    public byte[]? LocImage { get; set; }
}
