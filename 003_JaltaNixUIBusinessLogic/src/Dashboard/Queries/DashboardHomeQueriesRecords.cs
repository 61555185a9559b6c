/*
 * Declares immutable result shapes for dashboard queries: positional records for counts, amounts
 * and KPI figures, and init-only classes for employee rows that callers fill with object
 * initializers.
 */
namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>
/// DTOs shared by the HR Home dashboard queries.
/// </summary>
public sealed record CategoryCount(string Category, int Count);

public sealed record HeadcountKpi(int Current, int Previous, IReadOnlyList<int> Trend);

/// <summary>
/// Unlike HeadcountKpi, Previous may be null here, so consumers must check it before comparing with
/// Average.
/// </summary>
public sealed record SalaryKpi(decimal Average, decimal? Previous, decimal Max, decimal Min,
    int Employees, IReadOnlyList<decimal> Trend);

public sealed class BirthdayEmployeeInfo
{
    /// <summary>
    /// The null! initializer only silences nullable warnings and does not enforce assignment, so an
    /// initializer that omits this string leaves it null.
    /// </summary>
    public string EmpCod { get; init; } = null!;
    public string EmpNom { get; init; } = null!;
    public string? EmpCargo { get; init; }
    public string BirthdayDisplay { get; init; } = null!;
    public int DaysUntil { get; init; }
    public bool IsToday { get; init; }
}

public sealed class WorkAnniversaryInfo
{
    public string EmpCod { get; init; } = null!;
    public string EmpNom { get; init; } = null!;
    public string? EmpCargo { get; init; }
    public int YearsCompleted { get; init; }
    public string HireDateDisplay { get; init; } = null!;
}

public sealed class NewHireInfo
{
    public string EmpCod { get; init; } = null!;
    public string EmpNom { get; init; } = null!;
    public string? EmpCargo { get; init; }
    public string HireDateDisplay { get; init; } = null!;
    public int DaysSinceHire { get; init; }
}

public sealed record CategoryAmount(string Category, decimal Amount);
