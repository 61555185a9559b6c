namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>
/// One employee + one run row (run type × formula sequence) + pay date.
/// </summary>
public sealed record PayrollLine(
    int TypeId,
    int Sequence,
    string TypeName,
    DateOnly Start,
    DateOnly End,
    DateOnly PayDate,
    bool IsOpen,
    string EmpCod, string EmpNom, string DepCodigo, string? Numcen,
    decimal Salary, decimal OtherIncome, decimal Commission, decimal Vacation,
    decimal Vehicle, decimal Retentions, decimal Discounts, decimal Employer)
{
    // Employee's gross pay for the run (includes vehicle stipend); retentions
    // and discounts reduce it.
    public decimal Income => Salary + OtherIncome + Commission + Vacation + Vehicle;
    /// <summary>
    /// Net subtracts both Retentions and Discounts from the full Income, vehicle included. For
    /// example, Income 1000 with Retentions 150 and Discounts 50 gives Net 800, while Cost ignores
    /// both deductions.
    /// </summary>
    public decimal Net => Income - Retentions - Discounts;
    // What this run cost the company: what the employee earned plus the
    // employer's own portion.
    public decimal Cost => Income + Employer;
}
