namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>Calidad de retirada por motivo.</summary>
public sealed record ExitQualityData(
    IReadOnlyList<CategoryCount> ByReason,
    int Exits,
    int EarlyExits,
    int VeryEarlyExits
);
