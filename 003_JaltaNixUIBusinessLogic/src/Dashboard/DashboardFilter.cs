using System.Globalization;

namespace JaltaNix.UI.BusinessLogic.Dashboard;

/// <summary>
/// An option of a filter a data panel can be sliced by.
/// </summary>
public sealed record FilterOption(string Code, string Name)
{
    /// <summary>
    /// Lets a list or combo box show the name while the code stays the value.
    /// </summary>
    public override string ToString() => Name;
}

/// <summary>
/// The period a report or a dashboard covers, on any scale: a calendar
/// month, a half of one, or a payroll period.
/// </summary>
public sealed record DashboardPeriod(
    string Label,
    DateOnly Start,
    DateOnly End,
    PeriodKind Kind = PeriodKind.Month,
    int? PayrollTypeId = null,
    int? PayrollSequence = null)
{
    /// <summary>
    /// Month names come out in Spanish for the Dominican Republic, matching the Spanish labels
    /// built here.
    /// </summary>
    private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

    public static DashboardPeriod ForMonth(DateOnly date)
    {
        // Day one of the month; the end is the day before the next month's first, so 14 Feb 2024
        // gives 1 to 29 Feb.
        DateOnly start = new(date.Year, date.Month, 1);

        return new DashboardPeriod(
            start.ToString("MMMM yyyy", Spanish),
            start,
            start.AddMonths(1).AddDays(-1));
    }

    public static DashboardPeriod ForHalfMonth(DateOnly date)
    {
        // Days 1 to 15 form the first half; the second runs from 16 to the month's last day, 28 to
        // 31.
        bool firstHalf = date.Day <= 15;
        DateOnly start = new(date.Year, date.Month, firstHalf ? 1 : 16);
        DateOnly end = firstHalf
            ? new DateOnly(date.Year, date.Month, 15)
            : new DateOnly(date.Year, date.Month, 1).AddMonths(1).AddDays(-1);

        return new DashboardPeriod(
            $"{(firstHalf ? "1ra" : "2da")} quincena de {start.ToString("MMMM yyyy", Spanish)}",
            start,
            end,
            PeriodKind.HalfMonth);
    }

    public override string ToString() => Label;
}

/// <summary>
/// What a dashboard panel is showing and what it was showing before. The previous
/// period lets every KPI carry its comparison in a panel's header.
/// </summary>
/// <remarks>
/// A KPI's comparison is taken from the previous filter of the same kind.
/// </remarks>
public sealed record DashboardFilter(
    string CiaCodigo,
    DateOnly PeriodStart,
    DateOnly PeriodEnd)
{
    /// <summary>
    /// Defaults to Month, which also picks the "mes anterior" caption when left unset.
    /// </summary>
    public PeriodKind Kind { get; init; }

    /// <summary>Department filter.</summary>
    public string? DepCodigo { get; init; }

    /// <summary>Cost-center filter.</summary>
    public string? Numcen { get; init; }

    /// <summary>Payroll-type filter.</summary>
    public int? PayrollTypeId { get; init; }

    /// <summary>The payroll period's own sequence.</summary>
    public int? PayrollSequence { get; init; }

    /// <summary>The period's name, as shown to the user.</summary>
    public string? PeriodLabel { get; init; }

    /// <summary>The period this one is compared to by every KPI.</summary>
    public DashboardPeriod? PreviousPeriod { get; init; }

    /// <summary>The caption of the comparison: "vs. mes/quincena/nómina anterior".</summary>
    public string ComparisonLabel => Kind switch
    {
        PeriodKind.Payroll => "vs. nómina anterior",
        PeriodKind.HalfMonth => "vs. quincena anterior",
        _ => "vs. mes anterior",
    };

    /// <summary>
    /// The filter for a calendar month, comparing with the month before it.
    /// </summary>
    public static DashboardFilter ForMonth(string ciaCodigo, DateOnly date) =>
        ForPeriod(ciaCodigo, DashboardPeriod.ForMonth(date), previous: null);

    /// <summary>The filter for a period, comparing with the one given.</summary>
    public static DashboardFilter ForPeriod(string ciaCodigo, DashboardPeriod period, DashboardPeriod? previous) =>
        new(ciaCodigo, period.Start, period.End)
        {
            Kind = period.Kind,
            PayrollTypeId = period.PayrollTypeId,
            PayrollSequence = period.PayrollSequence,
            PeriodLabel = period.Label,
            PreviousPeriod = previous,
        };

    /// <summary>
    /// The same slice of the previous period, for a KPI's comparison. Without a
    /// known previous payroll, the payroll dashboard compares with an empty period.
    /// </summary>
    public DashboardFilter GetPrevious()
    {
        // A stored previous period takes priority; otherwise it is derived from the start date.
        // The day before a second half's start, 16 Mar, is 15 Mar, which gives 1 to 15 Mar; the
        // day before 1 Mar gives the second half of February.
        DashboardPeriod previous = PreviousPeriod ?? Kind switch
        {
            PeriodKind.HalfMonth => DashboardPeriod.ForHalfMonth(PeriodStart.AddDays(-1)),
            PeriodKind.Payroll => new DashboardPeriod(
                "sin nómina anterior",
                PeriodStart,
                PeriodStart.AddDays(-1),
                PeriodKind.Payroll,
                PayrollTypeId),
            _ => DashboardPeriod.ForMonth(PeriodStart.AddMonths(-1)),
        };

        // The previous filter keeps the department and cost-center slice, and keeps this payroll
        // type when the previous period has none. Its own PreviousPeriod is null, so going back
        // again derives it.
        return ForPeriod(CiaCodigo, previous, previous: null) with
        {
            DepCodigo = DepCodigo,
            Numcen = Numcen,
            PayrollTypeId = previous.PayrollTypeId ?? PayrollTypeId,
        };
    }

    /// <summary>The same slice of another month.</summary>
    public DashboardFilter ForMonthOf(DateOnly date) =>
        ForPeriod(CiaCodigo, DashboardPeriod.ForMonth(date), previous: null) with
        {
            DepCodigo = DepCodigo,
            Numcen = Numcen,
            PayrollTypeId = PayrollTypeId,
        };
}
