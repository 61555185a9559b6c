/*
 * Three dashboard widget view models, each loading one payroll query through the base class's
 * RunQueryAsync and turning the result into display state. The loans and year-end widgets fill
 * Rows with ListRow entries, the salary widget hands (category, count) pairs to ShowCountColumns,
 * and loans also set a summed headline. Each LoadCoreAsync returns whether the query produced
 * anything to show. Loans and salary distribution supply a detail DataTable from a separate query,
 * while the year-end widget turns detail off.
 */
using System.Data;
using System.Globalization;

using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;

using LoanInfo     = JaltaNix.UI.BusinessLogic.Dashboard.Queries.LoanInfo;
using YearEndBonus = JaltaNix.UI.BusinessLogic.Dashboard.Queries.YearEndPayment;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

/// <summary>Load plus detail for the pending salary advances and loans.</summary>
public sealed class LoansViewModel : ListWidgetViewModel
{
   /// <summary>
   /// Loan dates are formatted with this culture, so "dd MMM yy" yields Spanish month abbreviations
   /// regardless of the machine's culture.
   /// </summary>
   private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

   public LoansViewModel() : base(
      WidgetType.Prestamos,
      title: "PRÉSTAMOS PENDIENTES",
      accentColor: "#8B5CF6") { }

   public override ModuleLink Module => ModuleLink.SalaryAdvances;

   protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
   {
      var loans = await RunQueryAsync<IReadOnlyList<LoanInfo>>(
         () => PayrollDashboardQueries.GetLoansAsync(filter, ct), ct);

      // Sums outstanding Balance, not the original Amount, over all loans; an empty list gives 0.
      Headline        = ChartTheme.Compact(loans.Sum(l => l.Balance));
      // Picks singular or plural: 1 loan gives "en 1 préstamo", 3 give "en 3 préstamos", and 0
      // gives "en 0 préstamos".
      HeadlineCaption = loans.Count == 1 ? "en 1 préstamo" : $"en {loans.Count} préstamos";

      // Inactive employees are marked twice, by a suffix on Secondary and by Accent; the caption
      // adds the date only when Date has a value.
      Rows = loans.Select(l => new ListRow(
         Primary:          l.EmpNom,
         Secondary:        l.IsActiveEmployee ? l.TypeName : $"{l.TypeName} · empleado inactivo",
         Value:            ChartTheme.Money(l.Balance),
         ValueCaption:     $"de {ChartTheme.Money(l.Amount)}" + (l.Date is { } date
            ? $" · {date.ToString("dd MMM yy", Spanish)}" : string.Empty),
         Accent:           !l.IsActiveEmployee)).ToList();

      return loans.Count > 0;
   }

   public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
      => PayrollDashboardQueries.GetLoanDetailAsync(filter, ct);
}

/// <summary>Load plus detail for the active salaries, cut into the payroll's own bands.</summary>
public sealed class SalaryDistributionViewModel : CartesianWidgetViewModel
{
   public SalaryDistributionViewModel() : base(
      WidgetType.DistribucionSalarial,
      title: "DISTRIBUCIÓN SALARIAL",
      accentColor: "#3B82F6") { }

   public override ModuleLink Module => ModuleLink.Employees;

   protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
   {
      var bands = await RunQueryAsync<IReadOnlyList<CategoryCount>>(
         () => PayrollDashboardQueries.GetSalaryDistributionAsync(filter, ct), ct);

      // Bands keep the order the query returned them in.
      ShowCountColumns(
         bands.Select(b => (b.Category, b.Count)).ToList(),
         ChartTheme.Green, "Empleados");
      Subtitle = "Empleados activos por sueldo mensual";

      // Returns false when every band counts zero, not only when the list is empty.
      return bands.Sum(b => b.Count) > 0;
   }

   public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
      => EmployeeDashboardQueries.GetEmployeeDetailAsync(filter, false, true, ct);
}

/// <summary>
/// Regalía and bonificación paid so far, one row per payment, without a detail table.
/// </summary>
public sealed class YearEndPaymentsViewModel : ListWidgetViewModel
{
   private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

   public YearEndPaymentsViewModel() : base(
      WidgetType.RegaliaBonificacion,
      title: "REGALÍA Y BONIFICACIÓN",
      accentColor: "#10B981") { }

   /// <summary>
   /// Turns detail off, so this class has no GetDetailAsync override.
   /// </summary>
   public override bool HasDetail => false;

   protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
   {
      var payments = await RunQueryAsync<IReadOnlyList<YearEndBonus>>(
         () => PayrollDashboardQueries.GetYearEndPaymentsAsync(filter, ct), ct);

      // Without a PayDate the secondary line shows just the employee count.
      Rows = payments.Select(p => new ListRow(
         Primary:      $"{p.Name} {p.Year}",
         Secondary:    p.PayDate is { } date
            ? $"{p.Employees} empleados · pagada el {date.ToString("dd MMM yyyy", Spanish)}"
            : $"{p.Employees} empleados",
         Value:        ChartTheme.Compact(p.Total),
         ValueCaption: ChartTheme.Money(p.Total),
         Accent:       false)).ToList();

      return payments.Count > 0;
   }
}
