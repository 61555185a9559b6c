/*
 * Carries one employee's salary change and derives the percentage difference between the old and
 * new salary.
 */
namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>Variación salarial resumida por empleado.</summary>
public sealed record SalaryChangeInfo(
    string   EmpCod,
    string   EmpNom,
    DateOnly Date,
    decimal  OldSalary,
    decimal  NewSalary,
    string?  Reason
)
{
    /// <summary>
    /// Null when the old salary is zero, avoiding division by zero; 1000 to 1150 gives 15,
    /// unrounded.
    /// </summary>
    public decimal? Percent => OldSalary == 0m
        ? null
        : (NewSalary - OldSalary) / OldSalary * 100m;
}
