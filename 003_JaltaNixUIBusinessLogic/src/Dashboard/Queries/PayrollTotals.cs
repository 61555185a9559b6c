/*
 * Folds a period's payroll lines into one record of counts and sums; PayrollCostKpi pairs such
 * totals with the previous period's and a trend series.
 */
namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries;

/// <summary>Sums of the payroll lines of a period; a payroll is one run (type × sequence).</summary>
public sealed record PayrollTotals(int Payrolls, int Employees, bool HasOpenPayrolls,
    decimal Salary, decimal OtherIncome, decimal Commission, decimal Vacation, decimal Vehicle,
    decimal Employer, decimal Net)
{
    /// <summary>
    /// Employer contributions stay out of Income and are added only in Cost.
    /// </summary>
    public decimal Income => Salary + OtherIncome + Commission + Vacation + Vehicle;
    public decimal Cost => Income + Employer;

    public static PayrollTotals From(IEnumerable<PayrollLine> lines)
    {
        var l = lines.ToList();
        // Payrolls counts distinct (TypeId, Sequence) pairs, so lines of A-1, A-2 and B-1 give 3;
        // an empty input gives zero counts, false and all sums 0.
        return new(l.Select(x => (x.TypeId, x.Sequence)).Distinct().Count(),
            l.Select(x => x.EmpCod).Distinct().Count(), l.Any(x => x.IsOpen),
            l.Sum(x => x.Salary), l.Sum(x => x.OtherIncome), l.Sum(x => x.Commission),
            l.Sum(x => x.Vacation), l.Sum(x => x.Vehicle), l.Sum(x => x.Employer), l.Sum(x => x.Net));
    }
}

public sealed record PayrollCostKpi(PayrollTotals Current, PayrollTotals? Previous, IReadOnlyList<decimal> Trend);

public sealed record PayrollMonth(DateOnly Month, string Label, decimal Income, decimal Employer);
