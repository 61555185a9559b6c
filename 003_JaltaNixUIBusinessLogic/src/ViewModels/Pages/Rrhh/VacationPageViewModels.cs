/*
 * Holds the vacation rules and pages for the session company; VacationCalculator has the day
 * counts, the working-day count, and the salary and table helpers that the pages share. A request
 * is saved as pending ('P') after its working days are counted and checked against the year's
 * allowance. The authorize pages then set it to 'A' or 'D', after which it can no longer change,
 * and an approval adds the vacation row in the same save. Payment pages price a vacation at the
 * daily salary. The planner lists active employees with their request of a year and saves new
 * requests through the request form's own save.
 */
using System.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// Vacation rules of the Código de Trabajo: 14 working days a year after one year of service and
/// 18 after five (art. 177); under a year, 6 days at five months and one more each month up to 12
/// at eleven (art. 180); the daily salary is the monthly one over 23.83 days.
/// </summary>
public static class VacationCalculator
{
    /// <summary>
    /// Example: 0 years give 0 days, 3 give 14, and 7 give 18.
    /// </summary>
    public static int Calculate(int serviceYears) => serviceYears >= 5 ? 18 : serviceYears >= 1 ? 14 : 0;

    /// <summary>
    /// Example: 4 months give 0, 5 give 6 and 8 give 9; from 11 months on the result stays at 12.
    /// </summary>
    public static int Proportional(int months) => months >= 5 ? Math.Min(months, 11) + 1 : 0;

    /// <summary>
    /// Completed months from one date to another.
    /// </summary>
    public static int Months(DateOnly from, DateOnly to) =>
        (to.Year - from.Year) * 12 + to.Month - from.Month - (to.Day < from.Day ? 1 : 0);

    /// <summary>
    /// Days due in a year of service that starts on 'at': by completed years, else proportional.
    /// </summary>
    public static int Entitlement(DateOnly hired, DateOnly at)
    {
        // Example: 30 months are 2 years, so 14 days; 70 months give 18; 8 months give 9
        // proportional days.
        int months = Months(hired, at);
        return months >= 12 ? Calculate(months / 12) : Proportional(months);
    }

    /// <summary>
    /// Rounds to cents. Example: 23,830 a month gives 1,000.00 a day.
    /// </summary>
    public static decimal DailySalary(decimal monthly) => Math.Round(monthly / 23.83m, 2);

    /// <summary>
    /// Working days (Monday to Friday, holidays excepted) from one date to another, both included.
    /// </summary>
    public static async Task<int> WorkingDaysAsync(DateOnly from, DateOnly to)
    {
        using var context = new JaltanixContext();
        // The holidays in the range are read once and matched by date alone, with no company
        // filter.
        var holidays = await context.DiasFestivos.Where(d => d.Fecha >= from && d.Fecha <= to).Select(d => d.Fecha).ToListAsync();
        int days = 0;
        // Both ends are included, and a start after the end gives 0. Example: Monday to the Friday
        // of the next week is 10 weekdays, or 9 if one of them is a holiday.
        for (var d = from; d <= to; d = d.AddDays(1))
            if (d.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday) && !holidays.Contains(d)) days++;
        return days;
    }

    internal static async Task<NomEmpleado?> EmployeeAsync(string? code)
    {
        using var context = new JaltanixContext();
        // Scoped to the session company; a null or unknown code gives null.
        return await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpCod == code);
    }

    internal static DataTable ToTable(params (string Column, object? Value)[] row)
    {
        var table = new DataTable();
        // Each column takes the type of its value; a null value gets a string column and DBNull in
        // the row.
        foreach (var (column, value) in row) table.Columns.Add(column, value?.GetType() ?? typeof(string));
        // The table has exactly one row, with its columns in the order given.
        table.Rows.Add(row.Select(c => c.Value ?? DBNull.Value).ToArray());
        return table;
    }
}

/// <summary>
/// A row of the request search window.
/// </summary>
public record VacationRequestLookup(int Id, DateOnly Fecha, string? Nombre, string? Año, string Estado);

public class VacationRequestViewPageViewModel : ListPageViewModel<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>
{
    /// <summary>
    /// The company's requests with their employee, highest id first.
    /// </summary>
    protected override IQueryable<NomSolicitudVacacione> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomSolicitudVacaciones.Include(s => s.NomEmpleado).Where(s => s.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(s => s.SolVacaId);

    /// <summary>
    /// Deleting is refused once the request has been approved or declined.
    /// </summary>
    protected override Task<string?> CheckDeleteAsync(NomSolicitudVacacione entity) => VacationRequestFormPageViewModel.RefuseProcessedAsync(entity.SolVacaId);

    /// <summary>
    /// With nothing selected, the id 0 is looked up.
    /// </summary>
    public Task<DataTable?> ReportData() => VacationRequestFormPageViewModel.ReportDataAsync(SelectedItem?.SolVacaId ?? 0);
}

/// <summary>
/// A request is saved pending with its working days counted; it may not ask more days than the
/// service reached on its first day gives, less those of the employee's other requests of that year not declined.
/// Once authorized or declined it is no longer changed or deleted.
/// </summary>
public partial class VacationRequestFormPageViewModel : FormPageViewModel<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>
{
    /// <summary>
    /// Another name for Item, for the page's bindings.
    /// </summary>
    public NomSolicitudVacacioneViewModel? Solicitud { get => Item; set => Item = value; }

    public async Task SetEmployeeAsync(string? text)
    {
        if (Item == null || string.IsNullOrWhiteSpace(text)) return;
        using var context = new JaltanixContext();
        string t = text.Trim();
        // Looks up the employee by exact code or by any name containing the text, within the
        // company; the first match wins, and with no match both code and name are cleared.
        var employee = await context.NomEmpleados.AsNoTracking().Where(e => e.CiaCodigo == SharedData.CiaCodigo)
            .FirstOrDefaultAsync(e => e.EmpCod == t || e.EmpNom!.Contains(t));
        (Item.EmpCod, Item.EmpNom) = (employee?.EmpCod, employee?.EmpNom);
    }

    public async Task<List<VacationRequestLookup>> GetLookupAsync()
    {
        using var context = new JaltanixContext();
        // The rows are loaded first and shaped in memory, where StateName can run.
        return (await context.NomSolicitudVacaciones.Include(s => s.NomEmpleado).Where(s => s.CiaCodigo == SharedData.CiaCodigo).ToListAsync())
            .Select(s => new VacationRequestLookup(s.SolVacaId, s.FechaInicial, s.NomEmpleado?.EmpNom, s.Ano, StateName(s.SolEstado))).ToList();
    }

    /// <summary>
    /// A new request that is not yet stored looks up id 0.
    /// </summary>
    public Task<DataTable?> ReportData() => ReportDataAsync(IsNew ? 0 : Item?.SolVacaId ?? 0);

    /// <summary>
    /// Any state other than 'A' or 'D', 'P' included, shows as pending.
    /// </summary>
    internal static string StateName(char state) => state switch { 'A' => "Autorizada", 'D' => "Declinada", _ => "Pendiente" };

    internal static async Task<DataTable?> ReportDataAsync(int id)
    {
        using var context = new JaltanixContext();
        var s = await context.NomSolicitudVacaciones.Include(x => x.NomEmpleado).FirstOrDefaultAsync(x => x.SolVacaId == id);
        return s == null ? null : VacationCalculator.ToTable(("Id", s.SolVacaId), ("Codigo", s.EmpCod), ("Nombre", s.NomEmpleado?.EmpNom),
            ("Desde", s.FechaInicial.ToString("dd/MM/yyyy")), ("Hasta", s.FechaFinal.ToString("dd/MM/yyyy")), ("Dias", s.Dias),
            ("Año", s.Ano), ("Estado", StateName(s.SolEstado)), ("Autorizado", s.Autorizado), ("Nota", s.SolNota));
    }

    internal static async Task<string?> RefuseProcessedAsync(int id)
    {
        using var context = new JaltanixContext();
        // Processed means approved or declined in the stored row, so the check goes by the
        // database and not by the form.
        return await context.NomSolicitudVacaciones.AnyAsync(s => s.SolVacaId == id && (s.SolEstado == 'A' || s.SolEstado == 'D'))
            ? "La solicitud ya fue procesada y no se puede modificar" : null;
    }

    protected override Task<string?> CheckDeleteAsync(NomSolicitudVacacione entity) => RefuseProcessedAsync(entity.SolVacaId);

    protected override async Task<string?> CheckSaveAsync(NomSolicitudVacacione s)
    {
        // A stored request that is already processed refuses the save before any other check runs.
        if (await RefuseProcessedAsync(s.SolVacaId) is string refusal) return refusal;
        if (s.FechaFinal < s.FechaInicial) return "La fecha final no puede ser menor que la fecha inicial";
        var employee = await VacationCalculator.EmployeeAsync(s.EmpCod);
        if (employee == null) return "El empleado no existe";
        (s.CiaCodigo, s.SolEstado, s.VacTrabaja) = (SharedData.CiaCodigo, 'P', s.VacTrabaja == '\0' ? 'N' : s.VacTrabaja);
        if (s.FechaAdd == default) s.FechaAdd = DateOnly.FromDateTime(DateTime.Today);
        // A blank year is taken from the request's first day.
        if (string.IsNullOrWhiteSpace(s.Ano)) s.Ano = s.FechaInicial.Year.ToString();
        // Dias is always recounted from the dates, whatever was entered.
        s.Dias = await VacationCalculator.WorkingDaysAsync(s.FechaInicial, s.FechaFinal);
        using var context = new JaltanixContext();
        // Adds up the days of the employee's other requests for the same company and year that are
        // pending or approved; the request itself is left out when it is being edited.
        decimal taken = await context.NomSolicitudVacaciones.Where(x => x.CiaCodigo == s.CiaCodigo && x.EmpCod == s.EmpCod && x.Ano == s.Ano
            && x.SolVacaId != s.SolVacaId && x.SolEstado != 'D').SumAsync(x => x.Dias);
        // Example: 30 months of service on the first day allow 14 days. With 10 already taken, 4
        // are left, and a request for 5 working days is refused with a message naming 4.
        decimal available = VacationCalculator.Entitlement(employee.EmpFechai, s.FechaInicial) - taken;
        // A negative balance shows as 0.
        return s.Dias > available ? $"El empleado solo tiene {Math.Max(available, 0):0} días de vacaciones disponibles en {s.Ano}" : null;
    }
}

/// <summary>
/// The company's pending requests, to be approved or declined (never deleted).
/// </summary>
public class AuthorizeVacationRequestViewPageViewModel : ListPageViewModel<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>
{
    /// <summary>
    /// Pending requests only, ordered by earliest first day.
    /// </summary>
    protected override IQueryable<NomSolicitudVacacione> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomSolicitudVacaciones.Include(s => s.NomEmpleado).Where(s => s.CiaCodigo == SharedData.CiaCodigo && s.SolEstado == 'P').OrderBy(s => s.FechaInicial);

    protected override Task<string?> CheckDeleteAsync(NomSolicitudVacacione entity) => Task.FromResult<string?>("Las solicitudes se declinan, no se eliminan");
}

/// <summary>
/// Approves or declines a pending request; an approved one becomes the employee's vacation of the
/// year (nom_vacacione), from its first day back on the day after its last.
/// </summary>
public partial class AuthorizeVacationRequestFormPageViewModel : FormPageViewModel<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>
{
    public NomSolicitudVacacioneViewModel? Solicitud { get => Item; set => Item = value; }

    public Task<DataTable?> ReportData() => VacationRequestFormPageViewModel.ReportDataAsync(Item?.SolVacaId ?? 0);

    /// <summary>
    /// Reuses the request form's search rows and keeps those whose state reads as pending.
    /// </summary>
    public async Task<List<VacationRequestLookup>> GetLookupAsync() =>
        (await new VacationRequestFormPageViewModel().GetLookupAsync()).Where(l => l.Estado == "Pendiente").ToList();

    /// <summary>
    /// The form's own save always refuses; changes go only through Aprobar and Declinar.
    /// </summary>
    protected override Task<string?> CheckSaveAsync(NomSolicitudVacacione entity) => Task.FromResult<string?>("Use Aprobar o Declinar");

    protected override Task<string?> CheckDeleteAsync(NomSolicitudVacacione entity) => Task.FromResult<string?>("Las solicitudes se declinan, no se eliminan");

    [RelayCommand]
    private Task Aprobar() => DecideAsync('A');

    [RelayCommand]
    private Task Declinar() => DecideAsync('D');

    private async Task DecideAsync(char state)
    {
        int id = Item?.SolVacaId ?? 0;
        using var context = new JaltanixContext();
        // Reads the stored request afresh, so its state is the one in the database.
        var s = await context.NomSolicitudVacaciones.FirstOrDefaultAsync(x => x.SolVacaId == id);
        // Covers both a request that is not found (including no selection, id 0) and one that is
        // already approved or declined.
        if (s?.SolEstado != 'P')
        {
            Notify(false, s == null ? "Debe seleccionar una solicitud" : "La solicitud ya fue procesada");
            return;
        }
        (s.SolEstado, s.Autorizado) = (state, SharedData.Nombre);
        // Approval adds the vacation: the year is parsed from Ano, the return is the day after the
        // last day, and the department comes from the employee. It is stored in the same
        // SaveChanges as the new state.
        if (state == 'A')
            context.NomVacaciones.Add(new NomVacacione
            {
                CiaCodigo = s.CiaCodigo, EmpCod = s.EmpCod, SolVacaId = s.SolVacaId, VacFanio = int.Parse(s.Ano!), VacDias = s.Dias,
                VacFsalida = s.FechaInicial, VacFretorno = s.FechaFinal.AddDays(1),
                DepCodigo = (await context.NomEmpleados.FirstAsync(e => e.CiaCodigo == s.CiaCodigo && e.EmpCod == s.EmpCod)).DepCodigo
            });
        await context.SaveChangesAsync();
        // Reloads so the form shows the decision and who made it.
        await LoadRecordAsync(s.SolVacaId);
        Notify(true, state == 'A' ? "Solicitud aprobada" : "Solicitud declinada");
    }
}

public class VacationPaymentViewPageViewModel : ListPageViewModel<NomVacacione, NomVacacioneViewModel>
{
    /// <summary>
    /// The company's vacations, highest id first.
    /// </summary>
    protected override IQueryable<NomVacacione> Query(JaltanixContext context, FilterCriteria criteria) =>
        context.NomVacaciones.Where(v => v.CiaCodigo == SharedData.CiaCodigo).OrderByDescending(v => v.IdVacaciones);

    public async Task<DataTable?> ReportData()
    {
        if (SelectedItem == null) return null;
        // PayAsync sets the amounts on the selected item itself before the table is built.
        var pay = await VacationPaymentFormPageViewModel.PayAsync(SelectedItem);
        return VacationCalculator.ToTable(("Id", pay.IdVacaciones), ("Codigo", pay.EmpCod), ("Año", pay.VacFanio),
            ("Salida", pay.VacFsalida.ToString("dd/MM/yyyy")), ("Retorno", pay.VacFretorno.ToString("dd/MM/yyyy")),
            ("Dias", pay.VacDias), ("SalarioDiario", pay.SDiario), ("Total", pay.Total));
    }
}

/// <summary>
/// A vacation paid: its days at the daily salary (monthly salary / 23.83).
/// </summary>
public class VacationPaymentFormPageViewModel : FormPageViewModel<NomVacacione, NomVacacioneViewModel>
{
    /// <summary>
    /// The employee's monthly salary, read by the save's check for the amounts shown once saved.
    /// </summary>
    private decimal salary;

    /// <summary>
    /// Prices the vacation with the employee's current monthly salary; an unknown employee gives 0.
    /// </summary>
    public static async Task<NomVacacioneViewModel> PayAsync(NomVacacioneViewModel v) => Pay(v, (await VacationCalculator.EmployeeAsync(v.EmpCod))?.EmpSue ?? 0);

    private static NomVacacioneViewModel Pay(NomVacacioneViewModel v, decimal monthly)
    {
        // Example: 23,830 a month gives 1,000.00 a day, so 14 days give 14,000.00 in both Monto
        // and Total.
        v.SDiario = VacationCalculator.DailySalary(monthly);
        v.Dias = v.VacDias;
        v.Monto = v.Total = Math.Round(v.SDiario * v.VacDias, 2);
        return v;
    }

    /// <summary>
    /// The saved payment shows its amounts, as reopening it does.
    /// </summary>
    protected override NomVacacioneViewModel ToModel(NomVacacione entity) => Pay(base.ToModel(entity), salary);

    public override async Task OpenAsync(bool isNew)
    {
        await base.OpenAsync(isNew);
        // A stored vacation is priced on opening with the salary read at that moment; a new one
        // stays unpriced.
        if (!isNew && Item != null) await PayAsync(Item);
    }

    protected override async Task<string?> CheckSaveAsync(NomVacacione v)
    {
        var employee = await VacationCalculator.EmployeeAsync(v.EmpCod);
        if (employee == null) return "El empleado no existe";
        // The return must follow the departure, so the range counted below holds at least one day.
        if (v.VacFretorno <= v.VacFsalida) return "La fecha de retorno debe ser posterior a la de salida";
        (v.CiaCodigo, v.DepCodigo, salary) = (SharedData.CiaCodigo, employee.DepCodigo, employee.EmpSue);
        // A year left at 0 becomes the departure's year.
        if (v.VacFanio == 0) v.VacFanio = v.VacFsalida.Year;
        // Days left unset become the working days from departure to the day before return.
        // Example: leaving on a Monday and coming back the next Monday counts Monday to Sunday,
        // which is 5 days without holidays.
        if (v.VacDias == 0) v.VacDias = await VacationCalculator.WorkingDaysAsync(v.VacFsalida, v.VacFretorno.AddDays(-1));
        return null;
    }
}

/// <summary>
/// The year's plan: one row per active employee with the request of that year, if any.
/// </summary>
public partial class VacationPlannerViewPageViewModel : ObservableObject
{
    [ObservableProperty] private int year = DateTime.Today.Year;
    [ObservableProperty] private Result result = new();
    [ObservableProperty] private List<VacationPlannerRowViewModel> rows = [];

    public event EventHandler? Notification;
    /// <summary>
    /// Carries the id of the request to open.
    /// </summary>
    public event EventHandler<int>? OpenVacationRequest;

    [RelayCommand]
    public async Task LoadData()
    {
        using var context = new JaltanixContext();
        string ano = Year.ToString();
        // Active employees ('A') with their requests, ordered by code.
        var employees = await context.NomEmpleados.AsNoTracking().Include(e => e.NomSolicitudVacaciones)
            .Where(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpAct == 'A').OrderBy(e => e.EmpCod).ToListAsync();
        Rows = employees.Select(e =>
        {
            // The earliest request of the year that is not declined; the year is compared as text.
            var s = e.NomSolicitudVacaciones.Where(x => x.Ano == ano && x.SolEstado != 'D').OrderBy(x => x.FechaInicial).FirstOrDefault();
            // Without a request, the row is marked for planning, its days are the entitlement at
            // the year's last day, and both dates default to the first of the hire month in that
            // year. EsProcesada is true for any request, pending ones included.
            return new VacationPlannerRowViewModel
            {
                EmpCod = e.EmpCod!, EmpNom = e.EmpNom ?? "", DepCodigo = e.DepCodigo ?? "", EmpCargo = e.EmpCargo ?? "",
                SolVacaId = s?.SolVacaId ?? 0, SolEstado = s?.SolEstado ?? ' ', EsProcesada = s != null, ApplyPlanification = s == null,
                Estado = s == null ? "Sin solicitud" : VacationRequestFormPageViewModel.StateName(s.SolEstado),
                DiasDisfrute = (int)(s?.Dias ?? VacationCalculator.Entitlement(e.EmpFechai, new DateOnly(Year, 12, 31))),
                FechaInicio = (s?.FechaInicial ?? new DateOnly(Year, e.EmpFechai.Month, 1)).ToDateTime(TimeOnly.MinValue),
                FechaFinal = (s?.FechaFinal ?? new DateOnly(Year, e.EmpFechai.Month, 1)).ToDateTime(TimeOnly.MinValue)
            };
        }).ToList();
    }

    protected void Notify(bool success, string message)
    {
        // Result is set before the event so that handlers can read it.
        Result = new Result { Success = success, Message = message };
        Notification?.Invoke(this, EventArgs.Empty);
    }

    [RelayCommand]
    private void Open(VacationPlannerRowViewModel row)
    {
        // A row without a request opens nothing.
        if (row.SolVacaId != 0) OpenVacationRequest?.Invoke(this, row.SolVacaId);
    }
}

/// <summary>
/// Plans the year: every row marked, without a request yet, gets a pending request for its dates.
/// </summary>
public partial class VacationPlannerFormPageViewModel : VacationPlannerViewPageViewModel
{
    public Task LoadDataAsync() => LoadData();

    [RelayCommand]
    private async Task GuardarPlanificacion()
    {
        int saved = 0;
        // Only marked rows that have no request yet are saved.
        foreach (var row in Rows.Where(r => r.ApplyPlanification && !r.EsProcesada))
        {
            var form = new VacationRequestFormPageViewModel();
            // A fresh form is used for each row, opened as new so that its Item exists before the
            // fields are set.
            await form.OpenAsync(true);
            (form.Item!.EmpCod, form.Item.FechaInicial, form.Item.FechaFinal) =
                (row.EmpCod, DateOnly.FromDateTime(row.FechaInicio), DateOnly.FromDateTime(row.FechaFinal));
            // The form's full save runs, so its checks apply: the days are recounted from the
            // dates and checked against the allowance, not taken from DiasDisfrute.
            await form.RibbonSaveCommand.ExecuteAsync(null);
            var r = ((FormPageViewModel<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>)form).Result!;
            // The first failure stops the loop. Rows saved before it stay saved, the list is
            // reloaded, and the message names the employee.
            if (!r.Success)
            {
                await LoadData();
                Notify(false, $"{row.EmpCod}: {r.Message}");
                return;
            }
            saved++;
        }
        // Reloaded so the planned rows show their new pending requests.
        await LoadData();
        Notify(true, $"Se planificaron {saved} solicitudes");
    }
}
