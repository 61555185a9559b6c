using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>A payroll type that pays bonuses (BonusFormPage's payroll combo).</summary>
public record BonusPayroll(int NominId, string NominDescripcion);

/// <summary>An open sequence of that payroll, where the bonus is paid.</summary>
public record BonusSequence(int NoItems, string DisplayText);

/// <summary>One employee's bonus: the share of the profit, capped by law, plus the refund typed in the grid.</summary>
public partial class BonusRow : ObservableObject
{
    public int Row { get; init; }
    public int? CargoId { get; init; }
    public string? CargoDesc { get; init; }
    public string EmployeeId { get; init; } = "";
    public string? EmployeeName { get; init; }
    public string? DepCodigo { get; init; }
    public string StatusEmployeeText { get; init; } = "";
    public DateOnly AdmissionDate { get; init; }
    public DateOnly? RetirementDate { get; init; }
    public decimal Salary { get; init; }
    public decimal CompanyProfit { get; init; }
    public decimal AmountProfit { get; init; }
    [ObservableProperty] private decimal refundAmount;
    public decimal TotalAmount => AmountProfit + RefundAmount;
    partial void OnRefundAmountChanged(decimal value) => OnPropertyChanged(nameof(TotalAmount));
}

/// <summary>
/// Bonus (bonificación) of a year: the profit the company hands to its employees is shared in
/// proportion to monthly salary, each share capped at 45 days of salary (60 from three years of
/// service, Código de Trabajo art. 223, 23.83 days a month); saved per employee and year in
/// nom_bonificacion, to be paid in the chosen payroll and sequence.
/// </summary>
public partial class BonusFormPageViewModel : ObservableObject
{
    [ObservableProperty] private DateTime startYearSelected;
    [ObservableProperty] private DateTime endYearSelected;
    [ObservableProperty] private DateTime monthToList;
    [ObservableProperty] private List<BonusPayroll> nominas = [];
    [ObservableProperty] private int? selectedNominaId;
    [ObservableProperty] private List<BonusSequence> secuenciaList = [];
    [ObservableProperty] private BonusSequence? selectedSequenceBonus;
    [ObservableProperty] private decimal? grossProfitToEmployees;
    [ObservableProperty] private List<BonusRow> bonificacion = [];
    [ObservableProperty] private decimal salaryPerYear;
    [ObservableProperty] private decimal previousSalaryPerYear;
    [ObservableProperty] private decimal previousPayrollTwoMonthsPerYear;
    [ObservableProperty] private decimal totalIncome;
    [ObservableProperty] private decimal furloughSalary;
    [ObservableProperty] private decimal liquidatedSalaries;
    [ObservableProperty] private decimal totalDeductionsFromEmployee;
    [ObservableProperty] private decimal totalRefunds;
    [ObservableProperty] private decimal netProfit;
    [ObservableProperty] private string getEmployeeWithoutBonus = "";
    [ObservableProperty] private Result result = new();

    public event EventHandler? Notification;

    public async Task LoadNomina()
    {
        using var context = new JaltanixContext();
        Nominas = await context.TiposNominas.AsNoTracking()
            .Where(t => t.CiaCodigo == SharedData.CiaCodigo && t.NominaBonificacion)
            .OrderBy(t => t.Id).Select(t => new BonusPayroll(t.Id, t.TipoDescripcion)).ToListAsync();
    }

    async partial void OnSelectedNominaIdChanged(int? value)
    {
        using var context = new JaltanixContext();
        SecuenciaList = await context.Encabezados.AsNoTracking()
            .Where(e => e.CiaCodigo == SharedData.CiaCodigo && e.Id == value && e.TipoEstado == 'A')
            .OrderBy(e => e.TipoSecuencia)
            .Select(e => new BonusSequence(e.TipoSecuencia, e.TipoSecuencia + ": " + e.FechaInicio + " - " + e.FechaFinal)).ToListAsync();
    }

    /// <summary>
    /// F5 on the profit: the employees working in the period, with their share of it.
    /// </summary>
    [RelayCommand]
    private async Task CallSearch()
    {
        DateOnly start = DateOnly.FromDateTime(StartYearSelected), end = DateOnly.FromDateTime(EndYearSelected);
        using var context = new JaltanixContext();
        var employees = await context.NomEmpleados.AsNoTracking().Include(e => e.Cargo)
            .Where(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpFechai <= end && (e.EmpFechas == null || e.EmpFechas >= start))
            .OrderBy(e => e.EmpCod).ToListAsync();
        decimal salaries = employees.Sum(e => e.EmpSue), profit = GrossProfitToEmployees ?? 0;
        Bonificacion = employees.Select((e, i) =>
        {
            decimal share = salaries == 0 ? 0 : Math.Round(profit * e.EmpSue / salaries, 2);
            decimal cap = Math.Round(e.EmpSue / 23.83m * (e.EmpFechai.AddYears(3) <= end ? 60 : 45), 2);
            return new BonusRow
            {
                Row = i + 1, CargoId = e.CargoId, CargoDesc = e.Cargo?.CargoNombre, EmployeeId = e.EmpCod, EmployeeName = e.EmpNom,
                DepCodigo = e.DepCodigo, StatusEmployeeText = e.EmpFechas == null ? "Activo" : "Retirado",
                AdmissionDate = e.EmpFechai, RetirementDate = e.EmpFechas, Salary = e.EmpSue, CompanyProfit = share, AmountProfit = Math.Min(share, cap),
            };
        }).ToList();
        // The summary splits the monthly salaries of the period: those already employed before it
        // (and two months of that payroll), those hired in it, those on vacation ('V') and those
        // liquidated ('L'); the employees' deductions are what the legal cap takes from their shares.
        SalaryPerYear = salaries;
        PreviousSalaryPerYear = employees.Where(e => e.EmpFechai < start).Sum(e => e.EmpSue);
        PreviousPayrollTwoMonthsPerYear = PreviousSalaryPerYear * 2;
        TotalIncome = salaries - PreviousSalaryPerYear;
        FurloughSalary = employees.Where(e => e.EmpAct == 'V').Sum(e => e.EmpSue);
        LiquidatedSalaries = employees.Where(e => e.EmpAct == 'L').Sum(e => e.EmpSue);
        TotalDeductionsFromEmployee = Bonificacion.Sum(b => b.CompanyProfit - b.AmountProfit);
        CalculateTotals();
    }

    public void CalculateTotals()
    {
        TotalRefunds = Bonificacion.Sum(b => b.RefundAmount);
        NetProfit = Bonificacion.Sum(b => b.TotalAmount);
        GetEmployeeWithoutBonus = $"Empleados sin bonificación: {Bonificacion.Count(b => b.TotalAmount <= 0)}";
    }

    /// <summary>
    /// Stores each employee's bonus of the end year, replacing one saved before.
    /// </summary>
    [RelayCommand]
    private async Task Save()
    {
        CalculateTotals();
        string? refusal = SelectedNominaId == null ? "Debe seleccionar la nómina de bonificación"
            : SelectedSequenceBonus == null ? "Debe seleccionar la secuencia de la nómina"
            : NetProfit <= 0 ? "No hay bonificación que guardar" : null;
        if (refusal == null)
        {
            string year = EndYearSelected.Year.ToString();
            using var context = new JaltanixContext();
            context.NomBonificacions.RemoveRange(context.NomBonificacions.Where(b => b.CiaCodigo == SharedData.CiaCodigo && b.Ano == year));
            context.NomBonificacions.AddRange(Bonificacion.Where(b => b.TotalAmount > 0).Select(b => new NomBonificacion
            {
                CiaCodigo = SharedData.CiaCodigo, EmpCod = b.EmployeeId, Ano = year, Monto = b.TotalAmount, DepCodigo = b.DepCodigo,
                TipoNominaId = SelectedNominaId, TipoNominaSecuencia = SelectedSequenceBonus!.NoItems, FecPago = DateOnly.FromDateTime(DateTime.Today),
            }));
            await context.SaveChangesAsync();
        }
        Result = new Result { Success = refusal == null, Message = refusal ?? "Bonificación guardada con éxito" };
        Notification?.Invoke(this, EventArgs.Empty);
    }
}
