/*
 * Builds a cash-payment breakdown for one payroll run: FillPayrollViewList loads the payroll types
 * and their headers for the user to pick from, then the Process command reads the chosen run's
 * employee detail lines that have no bank data, computes each employee's net pay, splits it with
 * CashBreakdownCalculator and adds the pieces and remainders into page totals. Failures and empty
 * outcomes are reported by setting Result.Message and raising Notification, which the page listens
 * to.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Functions;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

public partial class CashPayrollBreakdownPageViewModel : ObservableObject
{
    [ObservableProperty]
    private List<TiposNominaViewModel> tipoNominaViewList = [];
    [ObservableProperty]
    public Result result;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SelectedSequenceId))]
    private TiposNominaViewModel selectedTipoNomina;
    [ObservableProperty]
    private EncabezadoViewModel selectedEncabezado;
    /// <summary>
    /// Returns -1 when either selection is missing; Process only reads it after both null checks,
    /// so its query gets the selected header's TipoSecuencia.
    /// </summary>
    public int SelectedSequenceId
    =>
        (SelectedTipoNomina == null || SelectedEncabezado == null) ? -1 : SelectedEncabezado.TipoSecuencia;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(EmployeeCount))]
    private List<CashPayrollEmployeeViewModel> employees = [];

    [ObservableProperty]
    private List<CashDenominationCountViewModel> totalDenominations = [];

    [ObservableProperty]
    private decimal totalAmount;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasTotalRemainder))]
    private decimal totalRemainder;

    [ObservableProperty]
    private bool isLoading;

    public int EmployeeCount => Employees?.Count ?? 0;
    public bool HasTotalRemainder => TotalRemainder > 0m;

    public event EventHandler<EventArgs> Notification;

    /// <summary>
    /// Each payroll type carries only its five most recent headers by payment date, and types are
    /// kept only with Id above zero and a trimmed company code equal to the shared one.
    /// </summary>
    public async Task FillPayrollViewList() {
        using var dbContext = new JaltanixContext();

        var Mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());

        var tiposNominaList = await dbContext.TiposNominas
                                    .Include(x => x.Encabezados.OrderByDescending(e => e.FechaPago).Take(5))
                                    .Where(x => x.Id > 0 && x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
                                    .ToListAsync();

        TipoNominaViewList = Mapper.Map<List<Data.Models.TiposNomina>, List<TiposNominaViewModel>>(tiposNominaList);
    }

    [RelayCommand]
    private async Task Process() {
        // A new Result on every run, so a message from an earlier run is not reported again.
        Result = new Result();

        if(SelectedTipoNomina == null) {
            Result.Message = "Seleccione un tipo de nómina válido";
            OpenNotification();
            return;
        }

        if(SelectedEncabezado == null) {
            Result.Message = "Seleccione un tipo de secuencia válido";
            OpenNotification();
            return;
        }

        // Set only after the selection checks; the finally block clears it on every exit from the
        // try, including the early return when no denominations exist and any thrown exception.
        IsLoading = true;
        try {
            using var dbContext = new JaltanixContext();

            var Mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());

            //denominations
            var denominationsList = await dbContext.SisDenominaciones.ToListAsync();
            var denominations = Mapper.Map<List<Data.Models.SisDenominacion>, List<SisDenominacionViewModel>>(denominationsList);

            if(denominations.Count == 0) {
                Result.Message = "No hay denominaciones de efectivo configuradas";
                OpenNotification();
                return;
            }

            //NomEmpleados sin Banco
            var payrollType = SelectedTipoNomina.Id;
            var payrollSequence = SelectedSequenceId;

            // Only employees whose bank code and bank account are both blank are paid in cash;
            // ordering by trimmed employee code sets the row order.
            var details = await dbContext.Detalles
                .Where(d => d.CiaCodigo == SharedData.CiaCodigo &&
                            d.TipoNominaId == payrollType &&
                            d.TipoNominaSecuencia == payrollSequence &&
                            string.IsNullOrWhiteSpace(d.NomEmpleado.BancCodigo) &&
                            string.IsNullOrWhiteSpace(d.NomEmpleado.EmpCuenban))
                .OrderBy(x => x.EmpCod.Trim())
                .ToListAsync();

            var departmentNames = await dbContext.NomDepartamentos
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .ToDictionaryAsync(x => x.DepCodigo.Trim(), x => x.DepNombre.Trim());

            var newEmployees = new List<CashPayrollEmployeeViewModel>();
            var accumulated = new Dictionary<decimal, CashDenominationCountViewModel>();

            decimal totalAmount = 0m;
            decimal totalRemainder = 0m;

            foreach(var d in details) {
                // Net pay is earnings minus deductions, with a missing vehicle amount counted as
                // zero; e.g. 1000 salary + 200 other income + 50 commission - 150 deductions =
                // 1100.
                decimal totalToPay = d.EmpSue + d.OtrosIngresos + d.MontoVacaciones + (d.MontoVehiculo ?? 0m) + d.Comision - (d.DescIsr + d.DescSfs + d.DescSegMedico + d.DescAfp + d.DescPrestamos + d.OtrosDescuentos);

                // Employees with zero or negative net pay are left out of the list and out of
                // every total.
                if(totalToPay <= 0m) continue;

                // Returns this amount's pieces plus a remainder, which is stored on the employee
                // row and added into TotalRemainder.
                var breakdown = CashBreakdownCalculator.Calculate(totalToPay, denominations, out var remainder);

                var depCode = d.DepCodigo?.Trim();
                // Falls back to the trimmed code when no department name matches, and stays null
                // when the detail line has no code.
                var departmentName = depCode != null && departmentNames.TryGetValue(depCode, out var depNombre)
                    ? depNombre
                    : depCode;

                newEmployees.Add(new CashPayrollEmployeeViewModel {
                    EmployeeCode = d.EmpCod?.Trim(),
                    EmployeeName = d.EmpNom?.Trim(),
                    Department = departmentName,
                    TotalToPay = totalToPay,
                    Remainder = remainder,
                    Breakdown = breakdown
                });

                totalAmount += totalToPay;
                totalRemainder += remainder;

                // Pieces are merged by face value across all employees: two employees receiving 3
                // and 2 pieces of the same value give one total with Quantity 5.
                foreach(var piece in breakdown) {
                    if(!accumulated.TryGetValue(piece.Value, out var total)) {
                        total = new CashDenominationCountViewModel {
                            Value = piece.Value,
                            Type = piece.Type,
                            Quantity = 0
                        };
                        accumulated[piece.Value] = total;
                    }

                    total.Quantity += piece.Quantity;
                }
            }

            // Results are assigned only after the loop, so the page receives one complete set; the
            // denomination totals are sorted from the largest value down.
            Employees = newEmployees;
            TotalDenominations = accumulated.Values.OrderByDescending(x => x.Value).ToList();
            TotalAmount = totalAmount;
            TotalRemainder = totalRemainder;

            // An empty result still replaces earlier lists and totals before the notice is raised.
            if(Employees.Count == 0) {
                Result.Message = "No se encontraron empleados sin banco con pago pendiente para esta nómina";
                OpenNotification();
            }
        }
        finally {
            IsLoading = false;
        }
    }

    protected void OpenNotification() => Notification?.Invoke(this, EventArgs.Empty);
}
