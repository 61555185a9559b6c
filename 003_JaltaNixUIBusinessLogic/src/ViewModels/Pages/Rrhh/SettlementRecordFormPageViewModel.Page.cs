/*
 * Builds an employee's labour settlement in LiquidacionView, the one record that every step reads
 * and writes. Picking an employee or loading a stored settlement sets the employee and the dates.
 * LoadSalaryAndComition then sets the monthly and daily salary and recomputes each marked benefit,
 * and every benefit calculation ends in CalculoTotales so that A, B and C stay in step. Save
 * checks the employee and the reason, serializes DocumentosAfectados, and adds or updates the
 * single settlement kept per employee and company; it sets Result before raising its events. The
 * same view feeds the receipt table and the Word templates filled from it.
 */
using System.Data;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

/// <summary>
/// The loans and invoices a settlement pays off, stored as JSON in documentos_afectados.
/// </summary>
public class LiqDocumentos
{
    /// <summary>
    /// The initializers make missing lists empty, so the "{}" that LoadLiquidacion uses for a blank
    /// column deserializes to two empty lists rather than nulls.
    /// </summary>
    public List<LiqDocViewModel> Prestamo { get; set; } = [];
    public List<LiqDocViewModel> Facturas { get; set; } = [];
}

/// <summary>
/// What SettlementRecordFormPage calls. The benefits follow the Código de Trabajo, on the service
/// from the hire date to the settlement date and the daily salary (monthly / 23.83):
/// preaviso (art. 76) 7 days from 3 months, 14 from 6, 28 from a year; cesantía (art. 80) 6 days
/// from 3 months, 13 from 6, 21 a year of service from one year, 23 a year from five, plus 6 or 13
/// for a remainder of 3 or 6 months; vacaciones the year's days as generarPeriodoVacaciones finds
/// them (the vacation row of the year, else the days of the years of service); regalía (art. 219)
/// the monthly salary times the days worked in the calendar year over 365.
/// </summary>
public partial class SettlementRecordFormPageViewModel
{
    /// <summary>
    /// A single mapper serves all instances and is built once from AutoMapperConfig.CreateMap. It
    /// turns stored rows into the view models on load, and turns the view back into NomLiquidacion
    /// for Save and Delete.
    /// </summary>
    private static readonly AutoMapper.IMapper Mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());

    /// <summary>
    /// The working settlement. Assigning a new object raises OnLiquidacionViewChanged, which
    /// refreshes the four check boxes that read its S/N flags.
    /// </summary>
    [ObservableProperty] private NomLiquidacionViewModel liquidacionView = new();
    [ObservableProperty] private NomEmpleadoViewModel? empleadoView;
    [ObservableProperty] private List<NomEmpleadoViewModel> empleadoList = [];
    [ObservableProperty] private List<NomLiquidacionViewModel> liquidacionList = [];
    [ObservableProperty] private List<NomPrestamoViewModel> prestamoList = [];
    [ObservableProperty] private List<CxcFacturaViewModel> facturaList = [];
    [ObservableProperty] private List<RazonLiquidacionViewModel> razonList = [];
    [ObservableProperty] private List<ListModuleMenu> reportList = [];
    [ObservableProperty] private DateOnly fechaSalida;
    [ObservableProperty] private DateOnly fechaRetorno;
    [ObservableProperty] private bool enabled;
    [ObservableProperty] private bool factura;
    [ObservableProperty] private bool avance;
    /// <summary>
    /// Service split into years, months and leftover days; only DateReload sets these.
    /// </summary>
    [ObservableProperty] private int tiempoAno;
    [ObservableProperty] private int tiempoMes;
    [ObservableProperty] private int tiempoDia;

    /// <summary>
    /// CalculoFactura and CalculoAvanceASueldo replace this rather than edit it, and each keeps the
    /// other's list; Save serializes it into the settlement's documentos_afectados column.
    /// </summary>
    public LiqDocumentos? DocumentosAfectados { get; private set; } = new();
    /// <summary>
    /// Set before Notification is raised, so its handlers read the outcome of the Save or Delete
    /// that raised it.
    /// </summary>
    public Result Result { get; private set; } = new();
    /// <summary>
    /// Tells Notification handlers whether the last outcome came from Delete or from Save.
    /// </summary>
    public bool IsDelete { get; private set; }
    /// <summary>
    /// True until a stored settlement is loaded or a save succeeds. While it is true, Save refuses
    /// an employee who already has a settlement, Delete reports an error without deleting, and
    /// GetDataReport returns null.
    /// </summary>
    public bool IsNew { get; private set; } = true;

    public event EventHandler? Notification;
    public event EventHandler? MessageBox;
    public event EventHandler? RefreshView;

    /// <summary>
    /// The page's check boxes: each sets its S/N flag and computes its benefit again.
    /// </summary>
    public bool Preaviso { get => LiquidacionView.PreavisoSn == 'S'; set { LiquidacionView.PreavisoSn = value ? 'S' : 'N'; VerificationCheck(); } }
    public bool Cesantia { get => LiquidacionView.CesantiaSn == 'S'; set { LiquidacionView.CesantiaSn = value ? 'S' : 'N'; VerificationCheckCesantia(); } }
    /// <summary>
    /// VacationLoad is started without being awaited, so this setter can return before the vacation
    /// amount and the totals are set.
    /// </summary>
    public bool Vacaciones { get => LiquidacionView.VacacionesSn == 'S'; set { LiquidacionView.VacacionesSn = value ? 'S' : 'N'; _ = VacationLoad(); } }
    public bool Navidad { get => LiquidacionView.RegaliaSn == 'S'; set { LiquidacionView.RegaliaSn = value ? 'S' : 'N'; _ = LoadCalculoNavideño(null); } }

    partial void OnLiquidacionViewChanged(NomLiquidacionViewModel value)
    {
        // The check boxes read flags inside LiquidacionView, so a new view object needs a change
        // notice for each of them. CompletarDatos calls this by hand because it changes the flags
        // on the same object.
        foreach (var name in new[] { nameof(Preaviso), nameof(Cesantia), nameof(Vacaciones), nameof(Navidad) }) OnPropertyChanged(name);
    }

    /// <summary>
    /// The settlement date, or today while none is set; it serves as the end of service for every
    /// benefit.
    /// </summary>
    private DateOnly At => LiquidacionView.FecLiq ?? DateOnly.FromDateTime(DateTime.Today);
    /// <summary>
    /// Zero without an employee, so each benefit then counts no days.
    /// </summary>
    private int ServiceMonths => EmpleadoView == null ? 0 : VacationCalculator.Months(EmpleadoView.EmpFechai, At);

    /// <summary>
    /// Example: 2 months give 0 days, 5 give 7, 11 give 14, and 12 or more give 28.
    /// </summary>
    public static int PreavisoDays(int months) => months < 3 ? 0 : months < 6 ? 7 : months < 12 ? 14 : 28;

    public static int CesantiaDays(int months)
    {
        // Splits the service into whole years and leftover months. Example: 70 months are 5 years
        // and 10 months, so 23 × 5 + 13 = 128 days; 30 months are 2 years and 6 months, so 21 × 2
        // + 13 = 55; 4 months give 6.
        int years = months / 12, rest = months % 12;
        return (years >= 5 ? 23 * years : 21 * years) + (rest >= 6 ? 13 : rest >= 3 ? 6 : 0);
    }

    public static (int Days, decimal Amount) Regalia(decimal monthly, DateOnly hired, DateOnly at)
    {
        var start = new DateOnly(at.Year, 1, 1);
        // Counts the days from the later of the hire date and the first of January of the
        // settlement's year, with both ends included (the +1). Example: an employee hired in an
        // earlier year, settled 90 days into the year on a monthly salary of 36,500, gets 36,500 ×
        // 90 / 365 = 9,000.00.
        int days = at.DayNumber - (hired > start ? hired : start).DayNumber + 1;
        return (days, Math.Round(monthly * days / 365m, 2));
    }

    /// <summary>
    /// Multiplies the days by the daily salary held in the view and rounds to cents;
    /// LoadSalaryAndComition sets that salary before it computes any benefit.
    /// </summary>
    private decimal Daily(decimal days) => Math.Round(days * LiquidacionView.SalarioPromedioDiario, 2);

    public async Task LoadLiquidacion(string code)
    {
        using var context = new JaltanixContext();
        // A settlement is found by company and employee code, so there is one per employee, as
        // Save enforces; when none is found the page keeps its current state.
        var entity = await context.NomLiquidacions.AsNoTracking().Include(l => l.NomEmpleado)
            .FirstOrDefaultAsync(l => l.CiaCodigo == SharedData.CiaCodigo && l.EmpCod == code);
        if (entity == null) return;
        LiquidacionView = Mapper.Map<NomLiquidacionViewModel>(entity);
        EmpleadoView = Mapper.Map<NomEmpleadoViewModel>(entity.NomEmpleado);
        // A null column is read as an empty object. Factura and Avance are marked when their
        // stored totals are nonzero, so CalculoTotales counts the stored invoice and loan amounts.
        DocumentosAfectados = JsonSerializer.Deserialize<LiqDocumentos>(entity.DocumentosAfectados ?? "{}");
        (IsNew, Factura, Avance) = (false, entity.TotalFactura != 0, entity.TotalAvance != 0);
    }

    /// <summary>
    /// The reasons, and the employees and settlements the search links offer.
    /// </summary>
    public async Task LoadRazonLiquidacion()
    {
        // The employee list loads first. The reasons go into RazonList, which Save checks IdRazon
        // against, so this must run before any save can pass.
        await GetEmployeeList();
        using var context = new JaltanixContext();
        RazonList = Mapper.Map<List<RazonLiquidacionViewModel>>(await context.RazonLiquidacions.OrderBy(r => r.Descripcion).ToListAsync());
    }

    /// <summary>
    /// The page's one link (URILink, the labour ministry's calculator) is fixed in its XAML.
    /// </summary>
    public Task LoadListHyperLinks() => Task.CompletedTask;

    /// <summary>
    /// The receipts, then the company's Word templates of type "Liquidacion".
    /// </summary>
    public async Task LoadListReportes()
    {
        // The company's template type id, which is null when the company has none.
        int? type = await GetTipoPlantillaIdAsync();
        using var db = new JaltanixContext();
        var templates = await db.ReportTemplates.Where(t => t.IdType == type).OrderBy(t => t.Name)
            .Select(t => new ListModuleMenu { ID = t.Id, Name = t.Name, Description = t.Name, IdOption = "WORD" }).ToListAsync();
        // The fixed receipts come first and the templates after them; only the templates carry
        // IdOption "WORD".
        ReportList = [.. ListModuleMenu.listReportLiquidacion, .. templates];
    }

    public async Task<int?> GetTipoPlantillaIdAsync()
    {
        using var db = new JaltanixContext();
        // Looks up the type by company and name, and gives null when there is none.
        return (await db.ReportTemplatesTypes.FirstOrDefaultAsync(t => t.CiaCodigo == SharedData.CiaCodigo && t.Name == "Liquidacion"))?.Id;
    }

    public async Task<int?> FindPlantillaIdAsync(int idTipo, string nombre)
    {
        using var db = new JaltanixContext();
        // Matches by type id and name only; the first match wins, and null comes back when there
        // is none.
        return (await db.ReportTemplates.FirstOrDefaultAsync(t => t.IdType == idTipo && t.Name == nombre))?.Id;
    }

    public async Task SavePlantillaAsync(int idTipo, string nombre, byte[] bytes, int? existenteId)
    {
        using var db = new JaltanixContext();
        // Without an id, a new template is added with the session company, its creator and its
        // creation time. With an id, the stored template is loaded, and FirstAsync throws if that
        // id no longer exists.
        var template = existenteId == null ? db.ReportTemplates.Add(new ReportTemplate
        {
            CiaCodigo = SharedData.CiaCodigo, IdType = idTipo, Name = nombre, CreatedBy = SharedData.id.ToString(), CreatedAt = DateTime.Now
        }).Entity : await db.ReportTemplates.FirstAsync(t => t.Id == existenteId);
        (template.TemplateFile, template.UpdatedAt) = (bytes, existenteId == null ? null : DateTime.Now);
        // UpdatedAt is set only when an existing template is replaced. The list is reloaded
        // afterwards so that a new template shows at once.
        await db.SaveChangesAsync();
        await LoadListReportes();
    }

    /// <summary>
    /// The template with each (Column) of the receipt's row replaced by its value.
    /// </summary>
    public async Task<byte[]?> BuildWordDocumentAsync(int id)
    {
        using var db = new JaltanixContext();
        var template = await db.ReportTemplates.AsNoTracking().FirstOrDefaultAsync(t => t.Id == id);
        // The template's name becomes the receipt's Titulo. conFactura is false here, so the
        // Facturas field is 0.
        var row = (await GetDataReport(template?.Name ?? "", false))?.Rows[0];
        // Null when the template is missing or there is no row (a new settlement or no employee).
        // Otherwise each column's value, as text, replaces its placeholder in the template.
        return template == null || row == null ? null : Services.ReportTemplateEngine.Process(template.TemplateFile,
            row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => Convert.ToString(row[c]) ?? ""));
    }

    public async Task SelectedEmployeeLink(NomEmpleadoViewModel employee)
    {
        // Starts a new settlement for this employee on the current view. Company, code, name and
        // hire date come from the employee, the affected documents are cleared, and salary and
        // benefits are computed again.
        EmpleadoView = employee;
        (LiquidacionView.CiaCodigo, LiquidacionView.EmpCod, LiquidacionView.NombreEmpleado, LiquidacionView.FecTrab) =
            (SharedData.CiaCodigo, employee.EmpCod, employee.EmpNom, employee.EmpFechai);
        DocumentosAfectados = new();
        IsNew = true;
        await LoadSalaryAndComition();
    }

    public void DateReload()
    {
        // Fixes the settlement date to today when it is blank, so that At and the saved date
        // agree.
        LiquidacionView.FecLiq ??= DateOnly.FromDateTime(DateTime.Today);
        if (EmpleadoView == null) return;
        int months = ServiceMonths;
        (TiempoAno, TiempoMes) = (months / 12, months % 12);
        // Days left after the completed months. Example: an employee hired on the 20th and settled
        // 26 completed months later on the 10th, after a 30-day month, has 2 years, 2 months and
        // 20 days.
        TiempoDia = At.DayNumber - EmpleadoView.EmpFechai.AddMonths(months).DayNumber;
    }

    /// <summary>
    /// The monthly salary is the employee's; the pending salary is the days worked since the last
    /// payment at the daily salary; every benefit marked is computed again.
    /// </summary>
    [RelayCommand]
    public async Task LoadSalaryAndComition()
    {
        // Nothing is computed without an employee.
        if (EmpleadoView == null) return;
        LiquidacionView.SueMes = EmpleadoView.EmpSue;
        // The daily salary is set before anything calls Daily, since every benefit amount and the
        // pending salary use it; SueMes is set just before because the regalía uses it.
        LiquidacionView.SalarioPromedioDiario = VacationCalculator.DailySalary(EmpleadoView.EmpSue);
        // Pending salary is the days worked to settle (DiasTrabajadosLiquidacion, as entered) at
        // the daily salary.
        LiquidacionView.SuePen = Daily(LiquidacionView.DiasTrabajadosLiquidacion);
        VerificationCheck();
        VerificationCheckCesantia();
        await VacationLoad();
        await LoadCalculoNavideño(LiquidacionView.EmpCod);
    }

    /// <summary>
    /// Marks all four benefits and computes them.
    /// </summary>
    [RelayCommand]
    private async Task CompletarDatos()
    {
        (LiquidacionView.PreavisoSn, LiquidacionView.CesantiaSn, LiquidacionView.VacacionesSn, LiquidacionView.RegaliaSn) = ('S', 'S', 'S', 'S');
        // The flags changed on the same object, so the check boxes are told by hand. DateReload
        // then fixes the date before the amounts are computed.
        OnLiquidacionViewChanged(LiquidacionView);
        DateReload();
        await LoadSalaryAndComition();
    }

    public void VerificationCheck()
    {
        // An unmarked preaviso gets 0 days and therefore a 0 amount; each of these benefit methods
        // ends in CalculoTotales.
        LiquidacionView.DiasPreaviso = LiquidacionView.PreavisoSn == 'S' ? PreavisoDays(ServiceMonths) : 0;
        LiquidacionView.MontoPreaviso = Daily(LiquidacionView.DiasPreaviso);
        CalculoTotales();
    }

    public void VerificationCheckCesantia()
    {
        // Cesantía follows the same pattern on the same service months.
        LiquidacionView.DiasCesan = LiquidacionView.CesantiaSn == 'S' ? CesantiaDays(ServiceMonths) : 0;
        LiquidacionView.MontoCesantia = Daily(LiquidacionView.DiasCesan);
        CalculoTotales();
    }

    public async Task VacationLoad()
    {
        // Reset first, so an unmarked vacation, or one without an employee code, ends at 0.
        // generarPeriodoVacaciones fills DiasVacaciones, which is then copied to DiasVaca for the
        // totals and the receipt.
        LiquidacionView.DiasVacaciones = 0;
        if (LiquidacionView.VacacionesSn == 'S' && LiquidacionView.EmpCod != null) await generarPeriodoVacaciones(LiquidacionView.EmpCod);
        LiquidacionView.DiasVaca = LiquidacionView.DiasVacaciones;
        LiquidacionView.MontoVaca = Daily(LiquidacionView.DiasVaca);
        CalculoTotales();
    }

    public Task LoadCalculoNavideño(string? code)
    {
        // The regalía is computed on the monthly salary already in SueMes; an unmarked regalía, or
        // no employee, gives 0 days and 0.00.
        var (days, amount) = LiquidacionView.RegaliaSn == 'S' && EmpleadoView != null ? Regalia(LiquidacionView.SueMes, EmpleadoView.EmpFechai, At) : (0, 0m);
        (LiquidacionView.RegaliaDias, LiquidacionView.MontoRegalia) = (days, amount);
        CalculoTotales();
        return Task.CompletedTask;
    }

    public async Task CalculoFactura()
    {
        // Keeps the loans, drops the invoices and zeroes their total before generarfactura, which
        // runs only when Factura is marked and an employee is chosen.
        DocumentosAfectados = new() { Prestamo = DocumentosAfectados?.Prestamo ?? [] };
        LiquidacionView.TotalFactura = 0;
        if (Factura && EmpleadoView != null) await generarfactura();
    }

    /// <summary>
    /// Recomputes the invoices the same way CalculoFactura does.
    /// </summary>
    public Task ObtenerDeudaFactura(string code) => CalculoFactura();

    public async Task CalculoAvanceASueldo()
    {
        // Mirrors CalculoFactura: keeps the invoices, drops the loans and zeroes TotalAvance
        // before generarPrestamos, which runs only when Avance is marked.
        DocumentosAfectados = new() { Facturas = DocumentosAfectados?.Facturas ?? [] };
        LiquidacionView.TotalAvance = 0;
        if (Avance) await generarPrestamos();
    }

    /// <summary>
    /// A: benefits, pending salary and other income; B: deductions, with the invoices and loans
    /// when marked; C = A - B.
    /// </summary>
    public void CalculoTotales()
    {
        var l = LiquidacionView;
        l.TotalA = l.MontoPreaviso + l.MontoCesantia + l.MontoVaca + l.MontoRegalia + l.MontoBono + l.OtrosA + l.SuePen + l.Completivo;
        // The invoice and loan totals count only while their flag is marked, even if a value
        // remains in them.
        l.TotalB = l.AvanceSal + l.SegSoc + l.Isr + l.Coop + l.Infotep + l.OtrosB + (Factura ? l.TotalFactura : 0) + (Avance ? l.TotalAvance : 0);
        // Example: an A of 10,000.00 and a B of 2,500.00 give C = 7,500.00.
        l.TotalC = l.TotalA - l.TotalB;
    }

    [RelayCommand]
    public async Task Save()
    {
        // Marks the coming notification as coming from a save.
        IsDelete = false;
        var l = LiquidacionView;
        // Checks the employee first, then a reason found in RazonList; either refusal skips the
        // store and goes straight to the notification.
        string? refusal = string.IsNullOrWhiteSpace(l.EmpCod) ? "Debe seleccionar un empleado"
            : !RazonList.Any(r => r.Id == l.IdRazon) ? "Debe seleccionar la razón de la liquidación" : null;
        if (refusal == null)
        {
            // Totals are recomputed, and the reason's description, company and settlement date are
            // copied in, just before mapping, so the stored row matches the view.
            CalculoTotales();
            (l.CiaCodigo, l.Causa, l.FecLiq) = (SharedData.CiaCodigo, RazonList.First(r => r.Id == l.IdRazon).Descripcion, At);
            // Stores the affected documents as JSON, which LoadLiquidacion reads back.
            l.DocumentosAfectados = JsonSerializer.Serialize(DocumentosAfectados);
            var entity = Mapper.Map<NomLiquidacion>(l);
            using var context = new JaltanixContext();
            // The employee's stored settlement, read untracked. It serves both to refuse a
            // duplicate and as the original for UpdateAsync.
            var stored = await context.NomLiquidacions.AsNoTracking().FirstOrDefaultAsync(x => x.CiaCodigo == l.CiaCodigo && x.EmpCod == l.EmpCod);
            // A new settlement is refused when the employee already has one; a loaded one updates
            // its row instead.
            if (IsNew && stored != null) refusal = "El empleado ya tiene una liquidación registrada";
            else
            {
                // A first store gets the next SerialId over all settlements (1 on an empty table),
                // set on both the entity and the view.
                if (stored == null) entity.SerialId = l.SerialId = (await context.NomLiquidacions.MaxAsync(x => (int?)x.SerialId) ?? 0) + 1;
                var service = new GenericService<NomLiquidacion>();
                // Adds when no row exists, otherwise updates against the stored one; a false
                // result from either becomes the refusal.
                if (!(stored == null ? await service.AddAsync(entity) : await service.UpdateAsync(entity, stored)))
                    refusal = "Error inesperado al guardar la liquidación";
            }
        }
        // Result is set in every case; RefreshView follows only a success, while Notification
        // always follows.
        Result = new Result { Success = refusal == null, Message = refusal ?? "Liquidación guardada con éxito" };
        if (refusal == null)
        {
            IsNew = false;
            RefreshView?.Invoke(this, EventArgs.Empty);
        }
        Notification?.Invoke(this, EventArgs.Empty);
    }

    [RelayCommand]
    private async Task Delete()
    {
        // Marks the coming notification as coming from a delete.
        IsDelete = true;
        // Only a loaded settlement is deleted, mapped from the view; for a new one the error
        // message is reported.
        bool deleted = !IsNew && await new GenericService<NomLiquidacion>().DeleteAsync(Mapper.Map<NomLiquidacion>(LiquidacionView));
        Result = new Result { Success = deleted, Message = deleted ? "Se ha eliminado con exito el registro" : "Error inesperado al eliminar el registro" };
        // RefreshView is raised only on success, Notification in either case.
        if (deleted) RefreshView?.Invoke(this, EventArgs.Empty);
        Notification?.Invoke(this, EventArgs.Empty);
    }

    public async Task CancelProcess()
    {
        // A stored settlement is reloaded, dropping unsaved edits; a new one is cleared back to an
        // empty view with no employee.
        if (!IsNew && LiquidacionView.EmpCod != null) await LoadLiquidacion(LiquidacionView.EmpCod);
        else (LiquidacionView, EmpleadoView) = (new(), null);
    }

    /// <summary>
    /// The receipt's data: one row of the settlement with its employee.
    /// </summary>
    public Task<DataTable?> GetDataReport(string titulo, bool conFactura)
    {
        var l = LiquidacionView;
        // There is no receipt for a new settlement or for one without an employee.
        if (IsNew || l.EmpCod == null) return Task.FromResult<DataTable?>(null);
        // Builds one row in this column order. Dates are text as dd/MM/yyyy, and Facturas carries
        // the invoice total only when conFactura is set.
        return Task.FromResult<DataTable?>(VacationCalculator.ToTable(("Titulo", titulo), ("Codigo", l.EmpCod), ("Nombre", l.NombreEmpleado),
            ("Cedula", EmpleadoView?.EmpCed), ("Cargo", EmpleadoView?.EmpCargo), ("FechaIngreso", l.FecTrab?.ToString("dd/MM/yyyy")),
            ("FechaLiquidacion", l.FecLiq?.ToString("dd/MM/yyyy")), ("Causa", l.Causa), ("SalarioMensual", l.SueMes),
            ("SalarioDiario", l.SalarioPromedioDiario), ("DiasPreaviso", l.DiasPreaviso), ("Preaviso", l.MontoPreaviso),
            ("DiasCesantia", l.DiasCesan), ("Cesantia", l.MontoCesantia), ("DiasVacaciones", l.DiasVaca), ("Vacaciones", l.MontoVaca),
            ("Regalia", l.MontoRegalia), ("SalarioPendiente", l.SuePen), ("TotalA", l.TotalA),
            ("Facturas", conFactura ? l.TotalFactura : 0m), ("TotalB", l.TotalB), ("TotalC", l.TotalC)));
    }
}
