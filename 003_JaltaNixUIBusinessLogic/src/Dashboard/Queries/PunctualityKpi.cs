namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>KPI de puntualidad: período actual, comparativo y serie de tendencia.</summary>
public sealed record PunctualityKpi(
    AttendanceSummary Current,
    AttendanceSummary Previous,
    IReadOnlyList<decimal> Trend
);
