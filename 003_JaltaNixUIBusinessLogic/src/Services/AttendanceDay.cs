namespace JaltaNix.UI.BusinessLogic.Services;

public sealed record AttendanceDay(
    string EmpCod,
    string? EmpNom,
    DateOnly Date,
    string DayName,
    string? ScheduleName,
    IReadOnlyList<string> Ranges,      // p.ej. "14:40–23:00"
    bool IsComplete,
    bool IsHoliday,
    TimeSpan Expected,
    TimeSpan Worked,
    int LateMinutes,            // > 0 si llegó tarde
    IReadOnlyList<string> Incidents
)
{
    /// <summary>
    /// Negative when fewer hours were worked than expected, e.g. 7h worked against 8h expected
    /// gives -1h.
    /// </summary>
    public TimeSpan Balance => Worked - Expected;
    /// <summary>
    /// The part of Worked inside the company's night window (InicioHorasNocturnas–FinHorasNocturnas).
    /// </summary>
    public TimeSpan Night { get; init; }
    /// <summary>
    /// Only the exact incident text counts; LateMinutes is not consulted.
    /// </summary>
    public bool IsLate => Incidents.Contains("Llego tarde");
}
