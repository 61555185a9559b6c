namespace JaltaNix.Data.ClockModels;

/// <summary>
/// The published clock program version and where its installer lives; both fields may be null.
/// </summary>
public class ProgramVersion
{
    public int Id { get; set; }

    public string? CurrentVersion { get; set; }

    public string? Installerpath { get; set; }

    /// <summary>
    /// JSON list of {category, items[]} that the launcher shows for each newer version.
    /// </summary>
    public string? PatchNotes { get; set; }
}
