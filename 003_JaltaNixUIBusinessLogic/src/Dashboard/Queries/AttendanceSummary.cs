namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>Resumen de asistencia de un período — base de KPIs de puntualidad.</summary>
public sealed record AttendanceSummary(
    int EvaluatedDays,
    int LateDays,
    int LateMinutes,
    int IncompleteDays,
    int Employees
)
{
    /// <summary>
    /// Null with no evaluated days; otherwise on-time share rounded to one decimal, e.g. 20 days
    /// with 3 late gives 85.0.
    /// </summary>
    public decimal? PunctualityRate => EvaluatedDays == 0
        ? null
        : Math.Round((decimal)(EvaluatedDays - LateDays) * 100m / EvaluatedDays, 1);
}
