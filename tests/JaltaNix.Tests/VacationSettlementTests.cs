/*
 * Tests drive the HR view models for vacation requests, vacation payments, the planner, the
 * calendar, settlements, settlement reasons and accumulated balances the way their pages do, and
 * check the stored rows against expected numbers. Every test seeds its own employees through
 * Employee, sets the shared session to company 0001 in the constructor, and reads results through
 * Of or the view model's Result. Most expected amounts follow from one salary: 23,830 a month
 * divided by 23.83 gives 1,000 a day, so each expected day count turns into thousands.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// xUnit runs tests in the same named collection one at a time, so these tests do not run in
/// parallel with one another.
/// </summary>
[Collection("database"), FreshDatabase]
public class VacationSettlementTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the shared user, id and company code are reset
    /// to company 0001 before every test.
    /// </summary>
    public VacationSettlementTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// An employee of company 0001 earning 23,830 a month: 1,000 a day (23.83 days a month).
    /// </summary>
    private static async Task Employee(string code, DateOnly hired)
    {
        // The department is added only when it is missing, so calling Employee more than once
        // against the same database does not insert a duplicate VD row.
        await using var context = new JaltanixContext();
        if (!await context.NomDepartamentos.AnyAsync(d => d.CiaCodigo == "0001" && d.DepCodigo == "VD"))
            context.NomDepartamentos.Add(new NomDepartamento { CiaCodigo = "0001", DepCodigo = "VD", DepNombre = "Ventas" });
        context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0001", EmpCod = code, EmpNombres = "Ana", EmpApellidos = code, EmpNom = $"Ana {code}",
            EmpAct = 'A', EmpSue = 23830m, EmpFechai = hired, DepCodigo = "VD", EmpImagen = [] });
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Reads the form's Result with the null-forgiving operator, so it must be called only after a
    /// command has set a result.
    /// </summary>
    private static Result Of<TEntity, TModel>(FormPageViewModel<TEntity, TModel> form) where TEntity : class where TModel : class => form.Result!;

    /// <summary>
    /// As VacationRequestFormPage does: the form opens new, the employee is typed, the ribbon saves.
    /// </summary>
    private static async Task<VacationRequestFormPageViewModel> Request(string code, DateOnly from, DateOnly to)
    {
        // Solicitud must be set before OpenAsync, and OpenAsync(true) opens the form as a new
        // record before the employee and dates are filled in.
        var form = new VacationRequestFormPageViewModel { Solicitud = new NomSolicitudVacacioneViewModel() };
        await form.OpenAsync(true);
        await form.SetEmployeeAsync(code);
        (form.Item!.FechaInicial, form.Item.FechaFinal) = (from, to);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        return form;
    }

    [Fact]
    public void Vacation_and_settlement_rules_give_the_days_of_the_labour_code()
    {
        // Entitlement by years of service: 0 years gives 0 days, 1 to 4 years give 14, and 5 years
        // give 18.
        Assert.Equal([0, 14, 14, 18], new[] { 0, 1, 4, 5 }.Select(VacationCalculator.Calculate));
        Assert.Equal([0, 6, 12], new[] { 4, 5, 11 }.Select(VacationCalculator.Proportional));
        // From 10 January 2023 to 9 July 2026 is 3 years, 5 months and 30 days, so 41 whole months
        // are counted.
        Assert.Equal(41, VacationCalculator.Months(new(2023, 1, 10), new(2026, 7, 9)));
        Assert.Equal(1000m, VacationCalculator.DailySalary(23830m));
        Assert.Equal([0, 7, 14, 28], new[] { 2, 3, 6, 12 }.Select(SettlementRecordFormPageViewModel.PreavisoDays));
        // The 42-month case matches the settlement test below: 42 months gives 76 days of
        // cesantía.
        Assert.Equal([0, 6, 13, 21, 76, 115, 121], new[] { 2, 3, 6, 12, 42, 60, 63 }.Select(SettlementRecordFormPageViewModel.CesantiaDays));
        // The expected pair is 191 days, 1 January through 10 July 2026 inclusive, and 23,830 ×
        // 191 / 365 = 12,469.95. Days before the hire year are not counted.
        Assert.Equal((191, 12469.95m), SettlementRecordFormPageViewModel.Regalia(23830m, new(2023, 1, 10), new(2026, 7, 10)));
        // When hired within the year, the count starts at the hire date: 1 to 10 July is 10 days,
        // and 23,830 × 10 / 365 = 652.88.
        Assert.Equal((10, 652.88m), SettlementRecordFormPageViewModel.Regalia(23830m, new(2026, 7, 1), new(2026, 7, 10)));
    }

    [Fact]
    public async Task Vacation_requests_count_working_days_within_the_year_s_entitlement_and_are_listed_and_edited()
    {
        await Employee("VAC1", new(2020, 1, 15));
        await using (var context = new JaltanixContext())
        {
            context.DiasFestivos.Add(new DiasFestivo { Fecha = new(2026, 3, 5), Descripcion = "Feriado", Ano = 2026 });
            await context.SaveChangesAsync();
        }
        // An empty employee code must be rejected on save.
        var empty = await Request("", new(2026, 3, 2), new(2026, 3, 13));
        Assert.Equal("El empleado es obligatorio", Of(empty).Message);

        var backwards = await Request("VAC1", new(2026, 3, 13), new(2026, 3, 2));
        Assert.Equal("La fecha final no puede ser menor que la fecha inicial", Of(backwards).Message);

        // Two weeks, less the holiday: 9 working days of the 18 that six years of service give.
        var form = await Request("VAC1", new(2026, 3, 2), new(2026, 3, 13));
        Assert.True(Of(form).Success, Of(form).Message);
        var list = new VacationRequestViewPageViewModel();
        await list.Load();
        var row = Assert.Single(list.Items, i => i.EmpCod == "VAC1");
        Assert.Equal((9m, 'P', "2026", "Ana VAC1"), (row.Dias, row.SolEstado, row.Ano, row.EmpNom));
        list.SelectedItem = row;
        // The report turns the stored state 'P' into the word "Pendiente".
        Assert.Equal("Pendiente", (await list.ReportData())!.Rows[0]["Estado"]);

        form.RibbonEditCommand.Execute(null);
        form.Item!.FechaFinal = new(2026, 3, 20);
        await form.RibbonSaveCommand.ExecuteAsync(null);
        // A new context reads the persisted row. Extending to Friday 20 March gives 15 weekdays
        // less the holiday, so 14 days.
        Assert.Equal(14m, (await new JaltanixContext().NomSolicitudVacaciones.SingleAsync(s => s.EmpCod == "VAC1")).Dias);

        // 18 entitled days minus the 14 already requested leaves 4, so a further ten-weekday
        // request in August is refused with that remainder in the message.
        var more = await Request("VAC1", new(2026, 8, 3), new(2026, 8, 14));
        Assert.Equal("El empleado solo tiene 4 días de vacaciones disponibles en 2026", Of(more).Message);
    }

    [Fact]
    public async Task Authorizing_a_request_makes_it_the_year_s_vacation_which_is_paid_at_the_daily_salary()
    {
        // Hired in January 2024, so two years of service in 2026 give 14 days, enough for the ten
        // weekdays from Monday 6 April to Friday 17 April.
        await Employee("VAC2", new(2024, 1, 15));
        var request = await Request("VAC2", new(2026, 4, 6), new(2026, 4, 17));
        int id = request.Item!.SolVacaId;

        var authorize = new AuthorizeVacationRequestFormPageViewModel { Solicitud = new NomSolicitudVacacioneViewModel { SolVacaId = id } };
        await authorize.OpenAsync(false);
        // The authorize lookup must offer the new pending request by its id.
        Assert.Contains(await authorize.GetLookupAsync(), l => l.Id == id);
        await authorize.AprobarCommand.ExecuteAsync(null);
        Assert.Equal(('A', "Solicitud aprobada"), (authorize.Item!.SolEstado, Of(authorize).Message));
        // Once approved, the request can no longer be declined, and the original request form can
        // no longer delete it.
        await authorize.DeclinarCommand.ExecuteAsync(null);
        Assert.Equal("La solicitud ya fue procesada", Of(authorize).Message);
        await request.RibbonDeleteCommand.ExecuteAsync(null);
        Assert.Equal("La solicitud ya fue procesada y no se puede modificar", Of(request).Message);

        // As VacationPaymentViewPage: the list shows the vacation; its detail form computes the pay.
        var payments = new VacationPaymentViewPageViewModel();
        await payments.Load();
        payments.SelectedItem = Assert.Single(payments.Items, v => v.EmpCod == "VAC2");
        // The approved request appears as a vacation of 10 days for 2026, with a return date of
        // Saturday 18 April, the day after the last day.
        Assert.Equal((10m, 2026, new DateOnly(2026, 4, 18)), (payments.SelectedItem.VacDias, payments.SelectedItem.VacFanio, payments.SelectedItem.VacFretorno));
        var pay = new VacationPaymentFormPageViewModel { Item = payments.SelectedItem };
        await pay.OpenAsync(false);
        // The daily salary is 23,830 / 23.83 = 1,000, and 10 days × 1,000 gives a total of 10,000.
        Assert.Equal((1000m, 10000m), (pay.Item!.SDiario, pay.Item.Total));
        Assert.Equal(10000m, (await payments.ReportData())!.Rows[0]["Total"]);
    }

    [Fact]
    public async Task A_new_vacation_payment_shows_its_amounts_once_saved()
    {
        await Employee("VAC5", new(2020, 1, 15));
        // As VacationPaymentFormPage from the list's New: a blank payment opened new, filled and saved.
        var pay = new VacationPaymentFormPageViewModel { Item = new NomVacacioneViewModel() };
        await pay.OpenAsync(true);
        (pay.Item!.EmpCod, pay.Item.VacFsalida, pay.Item.VacFretorno, pay.Item.VacDias) = ("VAC5", new(2026, 9, 7), new(2026, 9, 12), 5);
        await pay.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(Of(pay).Success, Of(pay).Message);
        // The amounts are filled in only on save: 5 days × 1,000 = 5,000.
        Assert.Equal((1000m, 5000m), (pay.Item!.SDiario, pay.Item.Total));
    }

    [Fact]
    public async Task The_planner_lists_employees_and_plans_a_request_for_those_without_one()
    {
        // Hired in January 2025, so in 2026 the employee has one year of service and 14 days of
        // entitlement.
        await Employee("VAC3", new(2025, 1, 10));
        var planner = new VacationPlannerFormPageViewModel { Year = 2026 };
        await planner.LoadDataAsync();
        var row = Assert.Single(planner.Rows, r => r.EmpCod == "VAC3");
        Assert.Equal((14, "Sin solicitud", true), (row.DiasDisfrute, row.Estado, row.ApplyPlanification));
        // Unticking every other row leaves VAC3 as the only employee the planner will turn into a
        // request.
        foreach (var other in planner.Rows.Where(r => r.EmpCod != "VAC3")) other.ApplyPlanification = false;
        (row.FechaInicio, row.FechaFinal) = (new(2026, 6, 1), new(2026, 6, 5));
        await planner.GuardarPlanificacionCommand.ExecuteAsync(null);
        Assert.True(planner.Result.Success, planner.Result.Message);
        // Monday 1 June to Friday 5 June 2026 is 5 weekdays. After saving, the row shows the new
        // pending request instead of the full entitlement.
        Assert.Equal(("Pendiente", 5), (planner.Rows.Single(r => r.EmpCod == "VAC3").Estado, planner.Rows.Single(r => r.EmpCod == "VAC3").DiasDisfrute));
    }

    [Fact]
    public async Task The_calendar_marks_the_days_of_a_request_and_the_holidays()
    {
        await Employee("VAC4", new(2024, 1, 15));
        var request = await Request("VAC4", new(2026, 9, 7), new(2026, 9, 9));
        await using (var context = new JaltanixContext())
        {
            context.DiasFestivos.Add(new DiasFestivo { Fecha = new(2026, 9, 24), Descripcion = "Mercedes", Ano = 2026 });
            await context.SaveChangesAsync();
        }
        var month = new MonthViewPageViewModel();
        // The range 1 September to 1 October produces 30 entries, one for each September day, so
        // the end date is not included.
        month.LoadData(new(2026, 9, 1), new(2026, 10, 1), "VAC4");
        Assert.Equal(30, month.ListMothViews.Count);
        // The request covers Monday 7 to Wednesday 9 September, and only those days carry its id.
        Assert.Equal(["7", "8", "9"], month.ListMothViews.Where(d => d.IdVacation == request.Item!.SolVacaId).Select(d => d.DayOfMonth));
        Assert.Contains("24", month.ListMothViews.Where(d => d.HolidayId != 0).Select(d => d.DayOfMonth));
    }

    [Fact]
    public async Task A_settlement_computes_its_benefits_is_saved_listed_and_keeps_its_reason_from_deletion()
    {
        await Employee("LIQ1", new(2023, 1, 10));
        var reason = new LiquidationRatioFormPageViewModel { Item = new RazonLiquidacionViewModel() };
        await reason.OpenAsync(true);
        // Saving with no description must fail before anything is stored.
        await reason.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("La descripción es obligatoria", Of(reason).Message);
        reason.Item!.Descripcion = "Desahucio";
        await reason.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(Of(reason).Success, Of(reason).Message);
        var twin = new LiquidationRatioFormPageViewModel { Item = new RazonLiquidacionViewModel() };
        await twin.OpenAsync(true);
        twin.Item!.Descripcion = "Desahucio";
        // A second reason with the same description is rejected as a duplicate.
        await twin.RibbonSaveCommand.ExecuteAsync(null);
        Assert.Equal("Ya existe una razón de liquidación con esta descripción", Of(twin).Message);
        // Edit mode must be entered before saving changes to an existing reason.
        reason.RibbonEditCommand.Execute(null);
        reason.Item.Descripcion = "Desahucio patronal";
        await reason.RibbonSaveCommand.ExecuteAsync(null);
        Assert.True(Of(reason).Success, Of(reason).Message);

        // Another company's employee under the same code lends the settlement neither its vacation
        // days, nor its name in the list, nor a second row there.
        await using (var other = new JaltanixContext())
        {
            other.SisCompanias.Add(new SisCompania { CiaCodigo = "0002", CiaNombre = "Otra SRL" });
            other.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0002", EmpCod = "LIQ1", EmpNom = "Otro LIQ1", EmpImagen = [] });
            // This other company's vacation for the current year must not reduce the settlement's
            // 14 vacation days.
            other.NomVacaciones.Add(new NomVacacione { CiaCodigo = "0002", EmpCod = "LIQ1", VacFanio = DateTime.Today.Year, VacDias = 10 });
            await other.SaveChangesAsync();
        }

        // As SettlementRecordFormPage: lists load, the employee is picked, the dates and the
        // pending days are set, "Completar" computes, the ribbon saves.
        var form = new SettlementRecordFormPageViewModel();
        await form.LoadRazonLiquidacion();
        form.LiquidacionView = new();
        // Assert.Single proves the employee list holds only company 0001's LIQ1.
        await form.SelectedEmployeeLink(Assert.Single(form.EmpleadoList, e => e.EmpCod == "LIQ1"));
        (form.LiquidacionView.FecLiq, form.LiquidacionView.DiasTrabajadosLiquidacion) = (new(2026, 7, 10), 5);
        await form.CompletarDatosCommand.ExecuteAsync(null);
        var l = form.LiquidacionView;
        // Hired 10 January 2023 and settled 10 July 2026 gives exactly 3 years and 6 months, which
        // is 42 months.
        Assert.Equal((3, 6, 0), (form.TiempoAno, form.TiempoMes, form.TiempoDia));
        // 42 months gives 28 days of notice and 76 days of cesantía, each paid at 1,000 a day.
        Assert.Equal((28m, 28000m, 76m, 76000m), (l.DiasPreaviso, l.MontoPreaviso, l.DiasCesan, l.MontoCesantia));
        // Three years of service give 14 vacation days. The regalía matches the rule checked
        // earlier, and the 5 pending worked days give 5,000.
        Assert.Equal((14m, 14000m, 12469.95m, 5000m), (l.DiasVaca, l.MontoVaca, l.MontoRegalia, l.SuePen));
        // 28,000 + 76,000 + 14,000 + 12,469.95 + 5,000 = 135,469.95. With no deductions, TotalC
        // equals TotalA.
        Assert.Equal((135469.95m, 135469.95m), (l.TotalA, l.TotalC));

        // Saving without a reason must fail, so the reason id is set before the second save.
        await form.Save();
        Assert.Equal("Debe seleccionar la razón de la liquidación", form.Result.Message);
        l.IdRazon = reason.Item.Id;
        await form.Save();
        Assert.True(form.Result.Success, form.Result.Message);
        Assert.Equal(135469.95m, (await form.GetDataReport("Recibo de descargo", false))!.Rows[0]["TotalC"]);

        var list = new SettlementRecordViewPageViewModel();
        await list.LoadAsync();
        var row = Assert.Single(list.Items, i => i.EmpCod == "LIQ1");
        Assert.Equal(("Desahucio patronal", "Ana LIQ1", 135469.95m), (row.Causa, row.NombreEmpleado, row.TotalC));

        var reasons = new LiquidationRatioViewPageViewModel();
        await reasons.Load();
        reasons.SelectedItem = Assert.Single(reasons.Items);
        await reasons.RibbonDeleteCommand.ExecuteAsync(null);
        // The reason cannot be deleted while the saved settlement still references it.
        Assert.Equal("Este registro no se puede eliminar pues tiene datos dependientes", reasons.Result!.Message);

        var again = new SettlementRecordFormPageViewModel();
        // Loading by employee code brings back the saved settlement with its notice marked 'S' and
        // its amount intact.
        await again.LoadLiquidacion("LIQ1");
        await again.LoadRazonLiquidacion();
        Assert.Equal(('S', 28000m), (again.LiquidacionView.PreavisoSn, again.LiquidacionView.MontoPreaviso));
        // The stored TotalC drops by exactly OtrosB, from 135,469.95 to 135,000, so OtrosB is
        // subtracted from the total.
        again.LiquidacionView.OtrosB = 469.95m;
        await again.Save();
        Assert.True(again.Result.Success, again.Result.Message);
        Assert.Equal(135000m, (await new JaltanixContext().NomLiquidacions.SingleAsync(x => x.EmpCod == "LIQ1")).TotalC);
        var twice = new SettlementRecordFormPageViewModel();
        await twice.LoadRazonLiquidacion();
        // The settlement list shows LIQ1 once, under company 0001's name, despite the other
        // company's employee with the same code.
        Assert.Equal("Ana LIQ1", Assert.Single(twice.LiquidacionList, x => x.EmpCod == "LIQ1").NombreEmpleado);
        await twice.SelectedEmployeeLink(twice.EmpleadoList.Single(e => e.EmpCod == "LIQ1"));
        twice.LiquidacionView.IdRazon = reason.Item.Id;
        // A second settlement for an employee who already has one is refused.
        await twice.Save();
        Assert.Equal("El empleado ya tiene una liquidación registrada", twice.Result.Message);
        await again.DeleteCommand.ExecuteAsync(null);
        Assert.True(again.Result.Success, again.Result.Message);
    }

    [Fact]
    public async Task An_accumulated_balance_is_stored_once_per_employee()
    {
        await Employee("ACU1", new(2022, 5, 1));
        var form = new AccumulatedBalanceFormPageViewModel { NomEmpleadoView = new NomEmpleadoViewModel() };
        // Saving a blank employee view must fail on the missing code.
        await form.SaveCommand.ExecuteAsync(null);
        Assert.Equal("El código del empleado es obligatorio", form.Result.Message);

        // Another company's employee of the same code and balance does not count.
        await using (var context = new JaltanixContext())
        {
            context.SisCompanias.Add(new SisCompania { CiaCodigo = "0002", CiaNombre = "Otra SRL" });
            context.NomEmpleados.Add(new NomEmpleado { CiaCodigo = "0002", EmpCod = "ACU1", EmpNombres = "Luis", EmpApellidos = "Gil", EmpNom = "Luis Gil",
                EmpAct = 'A', EmpSue = 23830m, EmpFechai = new(2022, 5, 1), EmpImagen = [], EmpAcumulado = 900m });
            await context.SaveChangesAsync();
        }
        // Loads the employee list before the employee is looked up by code.
        await form.GetEmployee();
        form.NomEmpleadoView = (await form.GetEmployeeByCode("ACU1"))!;
        form.NomEmpleadoView.EmpAcumulado = 5000m;
        await form.SaveCommand.ExecuteAsync(null);
        Assert.True(form.Result.Success, form.Result.Message);
        // Only company 0001's row is checked, so the other company's 900 is left as it was.
        Assert.Equal(5000m, (await new JaltanixContext().NomEmpleados.SingleAsync(e => e.CiaCodigo == "0001" && e.EmpCod == "ACU1")).EmpAcumulado);
        // Saving the same employee again is rejected because a balance is already stored.
        await form.SaveCommand.ExecuteAsync(null);
        Assert.Equal("Ya existe un balance acumulado para este nomEmpleado", form.Result.Message);
    }
}
