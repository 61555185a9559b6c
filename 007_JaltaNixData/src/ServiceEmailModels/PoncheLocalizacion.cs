namespace JaltaNix.Data.ServiceEmailModels;

public partial class PoncheLocalizacion
{
    /// <summary>
    /// Coordinates are decimals, which keeps exact precision instead of rounding to float.
    /// </summary>
    public int LocationId { get; set; }

    public string LocationName { get; set; } = null!;

    public string Location { get; set; } = null!;

    public decimal Latitude { get; set; }

    public decimal Longitude { get; set; }

    public byte[]? LocImage { get; set; }
}
