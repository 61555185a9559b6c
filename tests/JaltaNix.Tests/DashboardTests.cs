/*
 * Seeds rows through JaltanixContext or raw SQL, then checks them against the static dashboard
 * query classes, the alert rules and engine, and the module access that picks the dashboard role.
 * The same holds for the DashBoardPage view model and the liquidation list, form and
 * invoice-search view models. The static March filter is the period most checks read, with the
 * previous month reached through GetPrevious. The Employee helper fills every employee column the
 * checks rely on. SaveLiquidationAsync replays the form's load-details-then-save steps, so several
 * checks save liquidations the same way.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Alerts;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Inv;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Logistic;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Logistics;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Reusable;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.UI.WPF.DashboardControl.ViewModel;
using JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.Tests;

/// <summary>
/// The home dashboard through the 003 queries and alert rules its widgets call, on rows put
/// there; delivery liquidations through the list and form view models their pages drive.
/// </summary>
[Collection("database"), FreshDatabase]
public class DashboardTests
{
    /// <summary>
    /// ForMonth is given 10 March 2026; the checks below read it as March 2026, with GetPrevious
    /// giving February.
    /// </summary>
    private static readonly DashboardFilter March = DashboardFilter.ForMonth("0001", new DateOnly(2026, 3, 10));

    /// <summary>
    /// xUnit builds a new instance per test, so the shared user, id and company are reset to 1, 1
    /// and "0001" before each one.
    /// </summary>
    public DashboardTests() => (SharedData.UsuaItem, SharedData.id, SharedData.CiaCodigo) = (1m, 1m, "0001");

    /// <summary>
    /// Every employee gets a non-empty bank account "123" and AFP, so IncompleteEmployeeDataRule
    /// flags only one whose account is blanked; act and left make an inactive employee with an exit
    /// date.
    /// </summary>
    private static NomEmpleado Employee(string code, DateOnly hired, decimal salary, char act = 'A', DateOnly? left = null) =>
        new() { CiaCodigo = "0001", EmpCod = code, EmpNombres = code, EmpApellidos = "Dash", EmpNom = code + " Dash", EmpAct = act, EmpFechai = hired, EmpFechas = left,
            EmpSue = salary, EmpCed = "001" + code, EmpCuenban = "123", EmpAfp = "AFP", EmpImagen = [] };

    [Fact]
    public async Task Headcount_new_hires_and_payroll_cost_come_from_the_rows_of_the_period()
    {
        await using (var context = new JaltanixContext())
        {
            // D1 was hired in 2020, D2 on 5 March 2026, and D3 is inactive with an exit on 20
            // March.
            context.NomEmpleados.AddRange(Employee("D1", new(2020, 1, 1), 30000), Employee("D2", new(2026, 3, 5), 25000),
                Employee("D3", new(2019, 1, 1), 20000, 'I', new(2026, 3, 20)));
            var type = new TiposNomina { CiaCodigo = "0001", TipoCodigo = "DM", TipoDescripcion = "Mensual", TipoEstado = 'A', TipoSecuencia = 1, CuentaSueldo = "", CuentaAfp = "", CuentaSfs = "", CuentaSeg = "", CuentaIsr = "", IdentificadorTss = "", IndetificadorTssSalarioMinimo = "" };
            context.Add(type);
            // The payroll type is saved first so type.Id exists for the header and details.
            await context.SaveChangesAsync();
            // The header reuses type.Id with sequence 1 for the 1 to 31 March 2026 period.
            context.Add(new Encabezado { Id = type.Id, CiaCodigo = "0001", TipoSecuencia = 1, TipoEstado = 'C', TipoEntradacnt = "", DocumentoEntradacnt = "", FechaInicio = new(2026, 3, 1), FechaFinal = new(2026, 3, 31), FechaPago = new(2026, 3, 31), FechaAdd = DateTime.Now });
            // Salaries 30000 + 25000 plus 1000 commission on each row give the 57000 income
            // checked below.
            foreach (var (code, pay) in new[] { ("D1", 30000m), ("D2", 25000m) })
                context.Add(new Detalle { CiaCodigo = "0001", TipoNominaId = type.Id, TipoNominaSecuencia = 1, EmpCod = code, EmpNom = code + " Dash", DepCodigo = "", Numcen = "", DocumentoNd = "", CuentaBancaria = "", EmpSue = pay, Comision = 1000 });
            await context.SaveChangesAsync();
        }

        // D3 left on 20 March: counted at the end of February, not at the end of March.
        var headcount = await EmployeeDashboardQueries.GetHeadcountKpiAsync(March, default);
        // Current 2 is D1 and D2; previous 2 is D1 and D3.
        Assert.Equal((2, 2), (headcount.Current, headcount.Previous));
        Assert.Equal(2, await EmployeeDashboardQueries.CountActiveEmployeesAsync(March, default));
        // Only D2 was hired within March, up to 31 March.
        Assert.Equal("D2", Assert.Single(await EmployeeDashboardQueries.GetNewHiresAsync(March, new(2026, 3, 31), default)).EmpCod);

        var cost = await PayrollDashboardQueries.GetCostKpiAsync(March, default);
        Assert.Equal((1, 2, 57000m), (cost.Current.Payrolls, cost.Current.Employees, cost.Current.Income));
        // No February payroll exists, so Previous is null and February's totals count no
        // employees.
        Assert.Null(cost.Previous);
        Assert.Equal(0, (await PayrollDashboardQueries.GetTotalsAsync(March.GetPrevious(), default)).Employees);
    }

    [Fact]
    public async Task The_headcount_tile_shows_the_employees_entered_on_the_employee_form()
    {
        // As EmployeeFormPage: New gives the next code, then the fields and the ribbon's save; one
        // employee hired a year ago, one today.
        var today = DateOnly.FromDateTime(DateTime.Today);
        // The one hired a year ago counts in the previous month too; the one hired today counts
        // only now.
        foreach (var hired in new[] { today.AddYears(-1), today })
        {
            var form = await EmployeeTests.OpenFormAsync(null);
            // EmpImagen: the photo CargaImagen puts in before the save.
            (form.NomEmpleadoView.EmpNombres, form.NomEmpleadoView.EmpApellidos, form.NomEmpleadoView.EmpSue, form.NomEmpleadoView.EmpFechai, form.NomEmpleadoView.EmpImagen) = ("Ana", "Dash", 25000m, hired, [1]);
            // The photo is a one-byte array.
            await form.Save();
            Assert.True(form.Result.Success, form.Result.Message);
        }

        // As DashBoardPage: its view model loads the administrator's (management) dashboard, whose
        // first tile WidgetHost shows through KpiCard bound to EmpCount, PreviousCount, Trend and
        // ComparisonLabel.
        var page = new DashBoardPageViewModel();
        await page.Load();
        var tile = Assert.IsType<EmployeesCountViewModel>(page.Dashboards.Widgets[0]);
        // EmpCount 2 and PreviousCount 1 follow from the two hire dates.
        Assert.Equal((WidgetLoadState.Ready, 2, 1d, "vs. mes anterior"), (tile.LoadState, tile.EmpCount, tile.PreviousCount, tile.ComparisonLabel));
        // Trend has six points: five earlier months holding only the year-old hire, then 2 for the
        // current month.
        Assert.Equal([1d, 1, 1, 1, 1, 2], tile.Trend);
    }

    [Fact]
    public async Task Alerts_are_raised_by_the_rows_that_trigger_them_and_not_otherwise()
    {
        // The context pairs the March filter with the date 15 March 2026.
        var alertContext = new AlertContext(March, new DateOnly(2026, 3, 15));
        // With no employees yet, both rules return null instead of an empty alert.
        Assert.Null(await new BelowMinimumWageRule().EvaluateAsync(alertContext, default));
        Assert.Null(await new IncompleteEmployeeDataRule().EvaluateAsync(alertContext, default));

        await using (var context = new JaltanixContext())
        {
            // L1 earns 9000 and has no bank account; L2 earns 40000 and has one.
            var low = Employee("L1", new(2024, 1, 1), 9000);
            low.EmpCuenban = "";
            context.NomEmpleados.AddRange(low, Employee("L2", new(2024, 1, 1), 40000));
            var config = await CompanyConfiguration.GetOrAddAsync(context);
            // 9000 is below SalarioCotizable 15000 and 40000 is not, so L1 alone is reported
            // below.
            config.SalarioCotizable = 15000;
            await context.SaveChangesAsync();
        }

        var wage = await new BelowMinimumWageRule().EvaluateAsync(alertContext, default);
        Assert.Equal("L1 Dash", Assert.Single(wage!.Items).Subject);
        var gaps = await new IncompleteEmployeeDataRule().EvaluateAsync(alertContext, default);
        Assert.Equal(("L1 Dash", "Falta: cuenta bancaria"), (Assert.Single(gaps!.Items).Subject, gaps.Items[0].Detail));

        // The engine runs every rule of the modules shown; none fails on this database.
        var all = await AlertEngine.EvaluateAsync(alertContext, DashboardModules.RecursosHumanos | DashboardModules.Nomina, default);
        // The modules are flags combined with |; FailedRules 0 means no rule raised an error on
        // this data.
        Assert.Equal(0, all.FailedRules);
        Assert.Contains(all.Alerts, a => a.Rule == wage.Rule);
        // The Ponche module alone raises no alert on this data.
        Assert.Empty((await AlertEngine.EvaluateAsync(alertContext, DashboardModules.Ponche, default)).Alerts);
    }

    [Fact]
    public async Task Late_arrivals_come_from_the_punches_and_the_user_sees_the_dashboard_of_his_modules()
    {
        await using (var context = new JaltanixContext())
        {
            var horario = new EmpHorario { NomHorario = "Oficina", EmpMsalida = "", EmpVentrada = "", EmpVsalida = "", EmpDias = "",
                InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" };
            foreach (var dia in new[] { "Lunes", "Martes" })
                horario.EmpHorariosDetalles.Add(new EmpHorariosDetalle { EmpDias = dia, InicioLabor = "08:00", FinalLabor = "17:00", InicioDescanso = "12:00", FinalDescanso = "13:00" });
            context.EmpHorarios.Add(horario);
            await context.SaveChangesAsync();
            var employee = Employee("T1", new(2024, 1, 1), 30000);
            employee.IdHorario = horario.Id;
            context.NomEmpleados.Add(employee);
            // Monday 2 March on time, Tuesday 3 March 20 minutes late.
            foreach (var (dia, horas) in new[] { (2, "08:00 12:00 13:00 17:00"), (3, "08:20 12:00 13:00 17:00") })
                foreach (var hora in horas.Split(' '))
                    context.NomPonchexes.Add(new NomPonchex { CiaCodigo = "0001", EmpCod = "T1", Fecha = new DateOnly(2026, 3, dia), Hora = hora });
            // T1's schedule is the Monday and Tuesday one built above, so both punched days are
            // evaluated.
            await context.SaveChangesAsync();
        }

        // T1 was late on one day, by 20 minutes (08:20 against 08:00), out of two evaluated days.
        var late = Assert.Single(await AttendanceDashboardQueries.GetLateEmployeesAsync(March));
        Assert.Equal(("T1", 1, 20, 2), (late.EmpCod, late.LateDays, late.LateMinutes, late.EvaluatedDays));
        // Among the days returned, only 3 March has any late employee.
        Assert.Equal(new DateOnly(2026, 3, 3), Assert.Single(await AttendanceDashboardQueries.GetLateByDayAsync(March), d => d.Late > 0).Date);

        // The seeded administrator sees every module, so the management dashboard; a user without
        // rules sees none, and falls back to the HR one.
        var modules = await DashboardAccess.GetVisibleModulesAsync(1m, "0001", default);
        // User 1, the seeded administrator, gets the management role; user 999 has no rules and
        // sees no module.
        Assert.Equal(DashboardRole.Gerencia, DashboardAccess.ResolveRole(modules));
        Assert.Equal(DashboardModules.None, await DashboardAccess.GetVisibleModulesAsync(999m, "0001", default));
        // Even with no module at all, ResolveRole returns a role, RecursosHumanos.
        Assert.Equal(DashboardRole.RecursosHumanos, DashboardAccess.ResolveRole(DashboardModules.None));
    }

    /// <summary>
    /// Returns the saved Id on success or -1 on failure, together with the Result message, so
    /// callers can check both.
    /// </summary>
    private static async Task<(int Id, string Message)> SaveLiquidationAsync(LiquidacionViewModel item, params InvMovHeadViewModel[] invoices)
    {
        // As LiquidacionFormPage: the item handed over by the list, the invoices ticked, then the ribbon's save.
        var form = new LiquidacionFormPageViewModel { Liquidacion = item, ListInvMovHead = [.. invoices] };
        // LoadDetails builds the liquidation's details from ListInvMovHead, so it must run before
        // Save.
        form.LoadDetails();
        await form.Save();
        return (form.Result.Success ? form.Liquidacion.Id : -1, form.Result.Message);
    }

    [Fact]
    public async Task A_liquidation_saved_by_the_form_is_listed_opened_edited_and_deleted()
    {
        int repartidor;
        await using (var context = new JaltanixContext())
        {
            context.Add(new CxcRuta { CiaCodigo = "0001", RutaCodigo = 7, RutaNombre = "Norte" });
            context.Add(new CxcRuta { CiaCodigo = "0001", RutaCodigo = 8, RutaNombre = "Sur" });
            var rep = new CxcRepartidore { CiaCodigo = "0001", RepCodigo = "R1", RepNombre = "Pedro", Ayudante1 = "", Ayudante2 = "", Ayudante3 = "" };
            context.Add(rep);
            // The repartidor is saved here so its generated Id can be handed to the form.
            await context.SaveChangesAsync();
            repartidor = rep.Id;
        }
        var saved = await SaveLiquidationAsync(new LiquidacionViewModel { FechaCreacion = new(2026, 3, 1), FechaInicio = new(2026, 3, 2), IdRepartidor = repartidor, RutaCodigo = 7 });
        Assert.Equal("Cambios aplicados con exito", saved.Message);

        var list = new LiquidacionViewPageViewModel();
        await list.LoadDataCommand.ExecuteAsync(null);
        var row = Assert.Single(list.LiquidacionesList);
        // A new liquidation has Estado '1', shows the repartidor's name, sits on page 1, and keeps
        // the Id the form returned.
        Assert.Equal(('1', "Pedro", 1, row.Id), (row.Estado, row.CxcRepartidoreView!.RepNombre, list.NumberPage, saved.Id));
        list.SelectedLiquidaciones = row;
        // Selecting the row enables viewing and editing and leaves it not closed.
        Assert.True(list.VerBool && list.IsEditable && !list.IsClose);

        // GetLiquidation loads the route navigation, "Norte" for route 7.
        var opened = await list.GetLiquidation(row.Id);
        Assert.Equal("Norte", opened.RutaCodigoNavigation!.RutaNombre);
        (opened.FechaInicio, opened.RutaCodigo) = (new(2026, 3, 9), 8);
        Assert.Equal("Cambios aplicados con exito", (await SaveLiquidationAsync(opened)).Message);
        var reopened = await list.GetLiquidation(row.Id);
        // The reopened record shows both edits stored.
        Assert.Equal((new DateOnly(2026, 3, 9), 8), (reopened.FechaInicio, reopened.RutaCodigo));

        // DeleteCommand acts on SelectedLiquidaciones, set above.
        await list.DeleteCommand.ExecuteAsync(null);
        Assert.True(list.Result.Success, list.Result.Message);
        Assert.Empty(list.LiquidacionesList);
        // Saving the form of the deleted liquidation blanks it instead.
        Assert.Equal("El elemento ya había sido eliminado previamente", (await SaveLiquidationAsync(opened)).Message);

        // A new liquidation keeps each ticked invoice as a detail naming it.
        await SaveLiquidationAsync(new LiquidacionViewModel { FechaCreacion = new(2026, 3, 1), FechaInicio = new(2026, 3, 2), IdRepartidor = repartidor, RutaCodigo = 7 },
            new InvMovHeadViewModel { MovTransaccion = 'F', MovCodigo = "F1" });
        await using var check = new JaltanixContext();
        // Only the last liquidation had an invoice; MovTransaccion 'F' becomes TipoDocumento "F"
        // and MovCodigo "F1" becomes CodigoDocumento.
        Assert.Equal(("F1", "F"), Assert.Single(await check.LiquidacionDetalles.Select(d => new ValueTuple<string, string>(d.CodigoDocumento, d.TipoDocumento)).ToListAsync()));
    }

    [Fact]
    public async Task A_liquidation_without_a_route_is_rolled_back_and_a_delete_needs_a_selection()
    {
        // Route 99 does not exist and no repartidor is set, so the save fails and the helper
        // returns -1.
        var (id, _) = await SaveLiquidationAsync(new LiquidacionViewModel { FechaCreacion = new(2026, 3, 1), FechaInicio = new(2026, 3, 1), RutaCodigo = 99 });
        Assert.Equal(-1, id);
        await using (var context = new JaltanixContext())
            Assert.False(await context.Liquidacions.AnyAsync());

        var list = new LiquidacionViewPageViewModel();
        // Nothing was selected, so the delete stops with a message.
        await list.DeleteCommand.ExecuteAsync(null);
        Assert.Equal("No se ha seleccionado ningún registro", list.Result.Message);
    }

    [Fact]
    public async Task The_liquidation_form_finds_invoices_by_date_and_seller_and_adds_one_by_number()
    {
        // F1 (V1) and F2 (V2) fall in March and F3 (V1) in April; mov_secuencia 501 to 503 are the
        // numbers used below.
        await using (var context = new JaltanixContext())
            await context.Database.ExecuteSqlRawAsync("""
                INSERT INTO cxc_vendedore (cia_codigo, vend_codigo, vend_nombre) VALUES ('0001', 'V1', 'Juan'), ('0001', 'V2', 'Pedro');
                INSERT INTO inv_mov_head (mov_secuencia, cia_codigo, mov_codigo, mov_fecha, vend_codigo, mov_cliesupl, mov_monto) VALUES
                  (501, '0001', 'F1', '2026-03-05', 'V1', 'C1', 100), (502, '0001', 'F2', '2026-03-06', 'V2', 'C1', 200), (503, '0001', 'F3', '2026-04-02', 'V1', 'C1', 300);
                """);

        // As InvoiceQueryAndAssignmentControl: lookups loaded, a seller typed (an unknown code is
        // dropped), the search, then an invoice added by its number.
        var query = new InvoiceQueryAndAssignmentWindowViewModel { StartDate = new(2026, 3, 1), EndDate = new(2026, 3, 31) };
        // LoadVendedor loads the sellers that typed codes are checked against.
        await query.LoadVendedor();
        // "V1, V9" keeps V1 only, since no seller V9 exists.
        query.ValidationSearchCode("vendedorTextBox", "V1, V9");
        Assert.Equal("V1", query.Vendedor);
        await query.SearchInvoices();
        // Only 501 matches: F2 belongs to V2 and F3 is dated April.
        Assert.Equal(501, Assert.Single(query.InvMovHeadList).MovSecuencia);

        foreach (var number in new[] { "502", "502", "F2" })
        {
            query.Factura = number;
            await query.AddInvoices();
        }
        // Adding "502" twice and then "F2" leaves a single 502 row after 501, and that row is
        // marked Selected.
        Assert.Equal([501, 502], query.InvMovHeadList.Select(x => x.MovSecuencia));
        Assert.True(query.InvMovHeadList[1].Selected);
        // GetFactura on a number with no invoice returns null.
        Assert.Null(await query.GetFactura(999));
    }
}
