using Microsoft.EntityFrameworkCore;
using JaltaNix.Data;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <param name="Previous">Total cost of the preceding period.</param>
/// <param name="Current">Total cost for the requested period.</param>
/// <param name="Steps">Segments of the bridge from the previous to the current cost.</param>
/// <param name="Entries">Number of employees added to the payroll base.</param>
/// <param name="Exits">Number of employees removed from the payroll base.</param>
/// <param name="HasPrevious">True when a comparison period is available.</param>
public sealed record PayrollCostBridge(
    decimal Previous,
    decimal Current,
    IReadOnlyList<CostBridgeStep> Steps,
    int Entries,
    int Exits,
    bool HasPrevious);

/// <param name="Month">The month.</param>
/// <param name="Label">Display label.</param>
/// <param name="Hires">New employees who joined in that month.</param>
/// <param name="Exits">Employees who left in that month.</param>
public sealed record RotationMonth(
    DateOnly Month,
    string Label,
    int Hires,
    int Exits);

/// <param name="Months">Month buckets.</param>
/// <param name="PeriodHires">Total new hires within the period.</param>
/// <param name="PeriodExits">Total exits within the period.</param>
/// <param name="Rate">Rotation rate.</param>
public sealed record RotationData(
    IReadOnlyList<RotationMonth> Months,
    int PeriodHires,
    int PeriodExits,
    decimal Rate);

/// <param name="Label">Display label.</param>
/// <param name="Male">Number of male employees in this band.</param>
/// <param name="Female">Number of female employees in this band.</param>
public sealed record AgeBand(
    string Label,
    int Male,
    int Female);

/// <param name="EmpCod">Employee code.</param>
/// <param name="EmpNom">Employee full name.</param>
/// <param name="Start">First day of the leave.</param>
/// <param name="End">Last day of the leave.</param>
/// <param name="Days">Number of days of the leave.</param>
/// <param name="Status">Status code of the request.</param>
/// <param name="RequestedOn">Date the request was submitted.</param>
public sealed record VacationRequestInfo(
    string EmpCod,
    string EmpNom,
    DateOnly Start,
    DateOnly End,
    decimal Days,
    char Status,
    DateOnly RequestedOn);
