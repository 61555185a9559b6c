/*
 * Builds the payroll report pages. PayrollReportViewModel holds the shared filters: employee code
 * and name, pay-date range, payroll type and closed period. It loads the session company's
 * employees, payroll types and closed periods, and exposes Closed, the query of closed payroll
 * detail rows that each report narrows further. Each subclass loads its rows into a list, then
 * turns them into DataTables for printing through Table and With, using Net and Summary for net
 * pay and per-concept totals. Notify reports every outcome, where an empty message means success,
 * and raises Notification.
 */
using System.Data;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;

/// <summary>
/// What the payroll report pages share: the company's employees, the employee box and its name,
/// the pay-date range, the closed payroll rows in it, and the page's notification.
/// </summary>
public abstract partial class PayrollReportViewModel : ObservableObject
{
    public event EventHandler<EventArgs>? Notification;
    public Result Result { get; set; } = new();
    /// <summary>
    /// One mapper shared by every report page, built once from the application's map configuration.
    /// </summary>
    protected static readonly IMapper Mapper = new Mapper(AutoMapperConfig.CreateMap());

    [ObservableProperty] private string empleadoBox = "";
    [ObservableProperty] private string empleadoBlock = "";
    /// <summary>
    /// The range defaults to January 1 of the current year through today.
    /// </summary>
    [ObservableProperty] private DateOnly desdeFilter = new(DateTime.Today.Year, 1, 1);
    [ObservableProperty] private DateOnly hastaFilter = DateOnly.FromDateTime(DateTime.Today);
    [ObservableProperty] private List<TiposNominaViewModel> listNomina = [];
    [ObservableProperty] private TiposNominaViewModel? selectedNomina;
    /// <summary>
    /// Filled by LoadEmployee. ValidationSearchCode searches this list, so it must be loaded before
    /// codes are typed.
    /// </summary>
    public List<NomEmpleadoViewModel> Employees { get; protected set; } = [];

    [ObservableProperty] private List<EncabezadoViewModel> listEncabezado = [];
    [ObservableProperty] private EncabezadoViewModel? selectedEncabezado;
    /// <summary>
    /// Filled only by LoadClosedPeriods. Until then, choosing a payroll type offers no periods.
    /// </summary>
    private List<EncabezadoViewModel> closedPeriods = [];

    /// <summary>The company's closed periods, offered a payroll type at a time.</summary>
    protected async Task LoadClosedPeriods(JaltanixContext db) => closedPeriods = Mapper.Map<List<EncabezadoViewModel>>(
        await db.Encabezados.Where(h => h.CiaCodigo == SharedData.CiaCodigo && h.TipoEstado == 'C').OrderByDescending(h => h.TipoSecuencia).ToListAsync());

    /// <summary>
    /// Picking a type lists its closed periods, newest sequence first, and clears the chosen
    /// period, so Closed falls back to the pay-date range. A null type matches no period and leaves
    /// the list empty.
    /// </summary>
    partial void OnSelectedNominaChanged(TiposNominaViewModel? value) => (ListEncabezado, SelectedEncabezado) = ([.. closedPeriods.Where(h => h.Id == value?.Id)], null);

    public async Task LoadEmployee()
    {
        using var db = new JaltanixContext();
        // The session company's employees, ordered by code.
        Employees = Mapper.Map<List<NomEmpleadoViewModel>>(await db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo).OrderBy(e => e.EmpCod).ToListAsync());
    }

    public async Task LoadNominaList()
    {
        using var db = new JaltanixContext();
        ListNomina = Mapper.Map<List<TiposNominaViewModel>>(await db.TiposNominas.Where(t => t.CiaCodigo == SharedData.CiaCodigo).OrderBy(t => t.TipoDescripcion).ToListAsync());
    }

    protected void Notify(string message)
    {
        // An empty message counts as success, and any other text is shown as an error.
        Result = new Result { Success = message == "", Message = message };
        // Raised on every call, successes included, so listeners must read Result.
        Notification?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A code typed in the employee box: names the employee, or warns that it does not exist.</summary>
    public virtual void ValidationSearchCode(string name, string code)
    {
        // An exact, untrimmed match on the code.
        var employee = Employees.FirstOrDefault(e => e.EmpCod == code);
        EmpleadoBox = code;
        // An unknown code clears the name, but the box keeps the code, so Closed filters by it and
        // finds no rows.
        EmpleadoBlock = employee?.EmpNom?.Trim() ?? "";
        OnEmployee(employee);
        // An empty code is not an error, because an empty box means all employees.
        Notify(code == "" || employee is not null ? "" : $"El empleado {code} no existe");
    }

    /// <summary>
    /// A hook for subclasses to fill their employee fields. A null employee means the code was
    /// empty or unknown.
    /// </summary>
    protected virtual void OnEmployee(NomEmpleadoViewModel? employee) { }

    /// <summary>
    /// Rows of the company's closed payrolls (of the employee and payroll type when chosen): the period chosen,
    /// whenever it was paid, or else those paid in the range.
    /// </summary>
    protected IQueryable<Detalle> Closed(JaltanixContext db) => db.Detalles.Include(d => d.Encabezado).ThenInclude(h => h.IdNavigation)
        .Where(d => d.CiaCodigo == SharedData.CiaCodigo && d.Encabezado.TipoEstado == 'C' && (EmpleadoBox == "" || d.EmpCod == EmpleadoBox)
            && (SelectedNomina == null || d.TipoNominaId == SelectedNomina.Id)
            && (SelectedEncabezado == null || d.TipoNominaSecuencia == SelectedEncabezado.TipoSecuencia)
            && (SelectedEncabezado != null || d.Encabezado.FechaPago >= DesdeFilter && d.Encabezado.FechaPago <= HastaFilter))
        .OrderBy(d => d.Encabezado.FechaPago).ThenBy(d => d.EmpCod);

    /// <summary>
    /// Incomes minus deductions, with a null vehicle amount counted as 0. Example: salary 30000 and
    /// other incomes 2000, less AFP 861, SFS 912 and ISR 500, gives 29727.
    /// </summary>
    protected static decimal Net(Detalle d) => d.EmpSue + d.OtrosIngresos + d.Comision + d.MontoVacaciones + (d.MontoVehiculo ?? 0)
        - d.DescAfp - d.DescSfs - d.DescIsr - d.DescSegMedico - d.DescPrestamos - d.OtrosDescuentos;

    /// <summary>The concept lines of a set of payroll rows: incomes with '+', deductions with '-'.</summary>
    protected static List<ResumenNomina> Summary(IReadOnlyCollection<Detalle> rows) =>
    [
        .. new (string Description, Func<Detalle, decimal> Amount, char Operator)[]
        {
            ("Sueldo", d => d.EmpSue, '+'), ("Otros Ingresos", d => d.OtrosIngresos, '+'), ("Comisiones", d => d.Comision, '+'), ("Vacaciones", d => d.MontoVacaciones, '+'),
            ("AFP", d => d.DescAfp, '-'), ("SFS", d => d.DescSfs, '-'), ("ISR", d => d.DescIsr, '-'), ("Seguro Médico", d => d.DescSegMedico, '-'),
            ("Préstamos", d => d.DescPrestamos, '-'), ("Otros Descuentos", d => d.OtrosDescuentos, '-'),
        }.Select((c, i) => new ResumenNomina { Description = c.Description, Amount = rows.Sum(c.Amount), Type = i + 1, Operator = c.Operator })
    ];

    /// <summary>A table of the given columns and rows, or null when there are no rows (nothing to print).</summary>
    protected static DataTable? Table(string[] columns, IEnumerable<object?[]> rows)
    {
        var table = new DataTable();
        // Columns.Add with only a name creates string columns, so numbers and dates are stored as
        // text.
        foreach (var column in columns) table.Columns.Add(column);
        // Each array's values go into the columns in order.
        foreach (var row in rows) table.Rows.Add(row);
        // Null signals an empty report. Filter always passes one row, which is why its result can
        // be asserted non-null.
        return table.Rows.Count == 0 ? null : table;
    }

    /// <summary>Adds columns holding one value on every row (the filters a report prints beside its rows).</summary>
    protected static DataTable With(DataTable table, params (string Column, string Value)[] columns)
    {
        foreach (var (column, value) in columns)
        {
            table.Columns.Add(column);
            // Only rows already in the table get the value, which is why With is applied after the
            // rows are added.
            foreach (DataRow row in table.Rows) row[column] = value;
        }
        return table;
    }

    protected DataTable Filter(string title) => Table(["Titulo", "Empleado", "Nomina", "Desde", "Hasta"],
        [[title, EmpleadoBox == "" ? "Todos" : $"{EmpleadoBox} {EmpleadoBlock}", SelectedNomina?.TipoDescripcion?.Trim() ?? "Todas", $"{DesdeFilter:dd/MM/yyyy}", $"{HastaFilter:dd/MM/yyyy}"]])!;
}

/// <summary>Employee record: one employee's closed payrolls, in detail (a line a payroll) or summed by concept.</summary>
public partial class EmployeeRecordReportViewModel : PayrollReportViewModel
{
    [ObservableProperty] private bool visibilityFilter = true;
    [ObservableProperty] private bool radioDetallado = true;
    [ObservableProperty] private string fechaIngresoBox = "";
    [ObservableProperty] private string cargoBox = "";
    [ObservableProperty] private string identificacionBox = "";
    [ObservableProperty] private byte[]? imageEmployee;
    [ObservableProperty] private NomEmpleadoViewModel? empleadoView;
    public List<Detalle> ListRecord { get; private set; } = [];

    /// <summary>
    /// Fills the employee header fields, with the entry date as dd/MM/yyyy. A null employee clears
    /// them all.
    /// </summary>
    protected override void OnEmployee(NomEmpleadoViewModel? e)
    {
        (EmpleadoView, ImageEmployee, FechaIngresoBox, CargoBox, IdentificacionBox) =
            (e, e?.EmpImagen, e?.EmpFechai.ToString("dd/MM/yyyy") ?? "", e?.EmpCargo?.Trim() ?? "", e?.EmpCed ?? "");
    }

    /// <summary>
    /// Clears the loaded rows, so the report must be loaded again before printing.
    /// </summary>
    public void RadioVerification() => ListRecord = [];

    public async Task LoadRecord()
    {
        // With an empty box, Closed would return every employee's rows, so the report stops here.
        if (EmpleadoBox == "") { ListRecord = []; Notify("Debe seleccionar un empleado"); return; }
        using var db = new JaltanixContext();
        // This employee's closed rows of the chosen type and period, or of the pay-date range when
        // no period is chosen, ordered by pay date.
        ListRecord = await Closed(db).ToListAsync();
        Notify(ListRecord.Count == 0 ? "No hay nóminas cerradas del empleado en el rango" : "");
    }

    /// <summary>
    /// One line per payroll row, with net pay from Net. The result is null when ListRecord is
    /// empty.
    /// </summary>
    public DataTable? GetDataDetallada() => Table(["FechaPago", "Nomina", "Secuencia", "Sueldo", "Ingresos", "Comision", "AFP", "SFS", "ISR", "Prestamos", "Descuentos", "Neto"],
        ListRecord.Select(d => new object?[] { $"{d.Encabezado.FechaPago:dd/MM/yyyy}", d.Encabezado.IdNavigation.TipoDescripcion.Trim(), d.TipoNominaSecuencia, d.EmpSue,
            d.OtrosIngresos, d.Comision, d.DescAfp, d.DescSfs, d.DescIsr, d.DescPrestamos, d.OtrosDescuentos, Net(d) }));

    /// <summary>
    /// Summary always yields ten concept lines, even from no rows, so the table is never null.
    /// </summary>
    public DataTable GetDataResumida() => Table(["Concepto", "Monto", "Operador"],
        Summary(ListRecord).Select(s => new object?[] { s.Description, s.Amount, s.Operator }))!;

    public DataTable GetFilter() => AddEmployee(Filter("RECORD DE EMPLEADO"));
    public DataTable GetFilterResumida() => AddEmployee(Filter("RECORD DE EMPLEADO RESUMIDO"));

    /// <summary>
    /// Adds the employee's job, ID number and entry date to the single filter row.
    /// </summary>
    private DataTable AddEmployee(DataTable filter) => With(filter, ("Cargo", CargoBox), ("Cedula", IdentificacionBox), ("FechaIngreso", FechaIngresoBox));
}

/// <summary>Employee concept report: the other incomes (or discounts) of one type in the closed payrolls of the range.</summary>
public partial class EmployeeConceptPageViewModel : PayrollReportViewModel
{
    /// <summary>
    /// True selects other incomes, and false selects other discounts.
    /// </summary>
    [ObservableProperty] private bool selectedTipoCheck = true;
    [ObservableProperty] private string selectedTipo = "";
    [ObservableProperty] private string selectedTipoNom = "";
    [ObservableProperty] private NomEmpleadoViewModel? nomEmpleadoView;
    /// <summary>
    /// The same employee list the base loads, exposed under this page's binding name.
    /// </summary>
    public List<NomEmpleadoViewModel> NomEmpleadosList => Employees;
    public List<TiposIngresoViewModel> TipoIngresoList { get; private set; } = [];
    public List<TiposDescuentoViewModel> TipoDescuentoList { get; private set; } = [];
    public List<object?[]> ListRecord { get; private set; } = [];

    public void LoadCheckList()
    {
        using var db = new JaltanixContext();
        // Loaded synchronously. ValidationSearchCode needs both lists to name a concept.
        TipoIngresoList = Mapper.Map<List<TiposIngresoViewModel>>(db.TiposIngresos.Where(t => t.CiaCodigo == SharedData.CiaCodigo).ToList());
        TipoDescuentoList = Mapper.Map<List<TiposDescuentoViewModel>>(db.TiposDescuentos.Where(t => t.CiaCodigo == SharedData.CiaCodigo).ToList());
    }

    protected override void OnEmployee(NomEmpleadoViewModel? employee) => NomEmpleadoView = employee;

    public override void ValidationSearchCode(string name, string code)
    {
        // Only boxes whose name starts with TipoConcepto hold concept codes, and any other box is
        // the employee box.
        if (!name.StartsWith("TipoConcepto")) { base.ValidationSearchCode(name, code); return; }
        SelectedTipo = code;
        // The code is compared with IdTipo as text in the list SelectedTipoCheck picks. For
        // example, '3' with incomes checked names income type 3.
        SelectedTipoNom = (SelectedTipoCheck ? TipoIngresoList.FirstOrDefault(t => $"{t.IdTipo}" == code)?.TipoNombre
            : TipoDescuentoList.FirstOrDefault(t => $"{t.IdTipo}" == code)?.TipoNombre)?.Trim() ?? "";
        Notify(code == "" || SelectedTipoNom != "" ? "" : $"El concepto {code} no existe");
    }

    public async Task LoadRecord()
    {
        using var db = new JaltanixContext();
        // An empty or non-numeric code becomes 0, which matches every type.
        var type = int.TryParse(SelectedTipo, out var t) ? t : 0;
        // Both branches project the same anonymous shape, so either one can join Closed.
        var rows = SelectedTipoCheck
            ? db.OtrosIngresos.Where(o => type == 0 || o.TipoId == type).Select(o => new { o.CiaCodigo, o.EmpCod, o.Id, o.TipoSecuencia, o.Tipo.TipoNombre, o.Tipo.TipoMonto })
            : db.OtrosDescuentos.Where(o => type == 0 || o.TipoId == type).Select(o => new { o.CiaCodigo, o.EmpCod, o.Id, o.TipoSecuencia, o.Tipo.TipoNombre, o.Tipo.TipoMonto });
        // Each movement is joined to closed payroll rows on company, employee, payroll type Id and
        // sequence. A movement shows only when that payroll is closed and passes the shared
        // filters. The amount shown is the type's TipoMonto.
        ListRecord = [.. (await (from o in rows
                                 join d in Closed(db) on new { o.CiaCodigo, o.EmpCod, o.Id, o.TipoSecuencia } equals new { d.CiaCodigo, d.EmpCod, Id = d.TipoNominaId, TipoSecuencia = d.TipoNominaSecuencia }
                                 select new { d.EmpCod, d.EmpNom, o.TipoNombre, d.Encabezado.IdNavigation.TipoDescripcion, d.Encabezado.FechaPago, o.TipoMonto }).ToListAsync())
            .Select(r => new object?[] { r.EmpCod, r.EmpNom.Trim(), r.TipoNombre.Trim(), r.TipoDescripcion.Trim(), $"{r.FechaPago:dd/MM/yyyy}", r.TipoMonto })];
        Notify(ListRecord.Count == 0 ? "No hay registros para mostrar" : "");
    }

    public DataTable? GetFilter()
    {
        // Null when nothing was found. Otherwise the income or discount label and the range are
        // added to every row.
        var table = Table(["EmpCod", "EmpNom", "Concepto", "Nomina", "FechaPago", "Monto"], ListRecord);
        return table is null ? null : With(table, ("Tipo", SelectedTipoCheck ? "INGRESOS" : "DESCUENTOS"), ("Desde", $"{DesdeFilter:dd/MM/yyyy}"), ("Hasta", $"{HastaFilter:dd/MM/yyyy}"));
    }
}

/// <summary>
/// General payroll report: the closed payrolls of a type in the range, by employee in detail (1) or summed
/// by concept (2) for the whole payroll or per employee, narrowed to cost centers and departments.
/// </summary>
public partial class GeneralPayrollReportsPageViewModel : PayrollReportViewModel
{
    public List<ReportOption> ReportOptions { get; } = ReportOption.ListOptionReport;
    public List<string> Listados { get; } = ["Resumen de Nómina", "Resumen por Empleado"];
    /// <summary>
    /// 1 is the detail by employee, and any other value is a summary by concept.
    /// </summary>
    [ObservableProperty] private int selectOption = 1;
    /// <summary>
    /// Index into Listados: 0 sums the whole payroll, and 1 sums per employee.
    /// </summary>
    [ObservableProperty] private int listadoIndex;
    [ObservableProperty] private string costoBox = "";
    [ObservableProperty] private string costoBlock = "";
    [ObservableProperty] private string departamentoBox = "";
    [ObservableProperty] private string departamentoBlock = "";
    [ObservableProperty] private NomEmpleadoViewModel? empleadoView;
    public List<NomEmpleadoViewModel> ListEmployee => Employees;
    public List<dataCheckGrid> ListCentroCosto { get; private set; } = [];
    public List<dataCheckGrid> ListDepartamento { get; private set; } = [];
    public List<Detalle> ListDetalle { get; private set; } = [];
    public bool CheckResumenNomina => ListadoIndex == 0;

    public async Task LoadData()
    {
        await LoadEmployee();
        await LoadNominaList();
        using var db = new JaltanixContext();
        // Cost centers and departments become tickable items, and a ticked item narrows the
        // report.
        ListCentroCosto = await db.Cntrecens.Where(c => c.CiaCodigo == SharedData.CiaCodigo).Select(c => new dataCheckGrid { codigo = c.Numecen, descripcion = c.Desccen.Trim() }).ToListAsync();
        ListDepartamento = await db.NomDepartamentos.Where(d => d.CiaCodigo == SharedData.CiaCodigo).Select(d => new dataCheckGrid { codigo = d.DepCodigo, descripcion = d.DepNombre.Trim() }).ToListAsync();
        // Closed periods load last, so choosing a payroll type can offer them.
        await LoadClosedPeriods(db);
    }

    /// <summary>After loading: the detailed report of the first payroll type.</summary>
    public void Refresh() => (SelectOption, SelectedNomina) = (1, ListNomina.FirstOrDefault());

    // The employee the search window picked goes to the box the rows are filtered by.
    partial void OnEmpleadoViewChanged(NomEmpleadoViewModel? value) => (EmpleadoBox, EmpleadoBlock) = (value?.EmpCod ?? "", value?.EmpNom?.Trim() ?? "");

    /// <summary>
    /// Resets to the whole-payroll summary and clears the rows, so the report must be run again.
    /// </summary>
    public void SelectedCheck() => (ListadoIndex, ListDetalle) = (0, []);

    /// <summary>
    /// When EmpleadoView actually changes, its handler writes the box and name back. An unknown
    /// code after a known employee therefore clears the box, which means all employees.
    /// </summary>
    protected override void OnEmployee(NomEmpleadoViewModel? employee) => EmpleadoView = employee;

    /// <summary>After the check window: the ticked codes go to their box.</summary>
    public void LoadDataContext(string link)
    {
        // Any link other than costolink means departments.
        var list = link == "costolink" ? ListCentroCosto : ListDepartamento;
        // Ticked codes are joined with commas, and the description shows only when exactly one is
        // ticked. Example: ticking 01 and 03 gives '01,03' with an empty description.
        var (codes, block) = (string.Join(",", list.Where(i => i.check).Select(i => i.codigo)), list.Count(i => i.check) == 1 ? list.First(i => i.check).descripcion : "");
        if (link == "costolink") (CostoBox, CostoBlock) = (codes, block); else (DepartamentoBox, DepartamentoBlock) = (codes, block);
    }

    public override void ValidationSearchCode(string name, string code)
    {
        if (name == "textBoxEmpleado") { base.ValidationSearchCode(name, code); return; }
        var list = name == "textBoxCosto" ? ListCentroCosto : ListDepartamento;
        // A typed code ticks only its matching item and unticks all others. An unknown code leaves
        // none ticked, which empties the box and means no narrowing.
        list.ForEach(i => i.check = i.codigo == code);
        LoadDataContext(name == "textBoxCosto" ? "costolink" : "departamentolink");
        Notify(list.Any(i => i.check) ? "" : $"El código {code} no existe");
    }

    public async Task CambioReportes()
    {
        // A payroll type is required. Without one, the rows are cleared.
        if (SelectedNomina is null) { ListDetalle = []; Notify("Debe seleccionar una nómina"); return; }
        // An empty list means no narrowing on that dimension.
        var (costos, departamentos) = (ListCentroCosto.Where(i => i.check).Select(i => i.codigo).ToList(), ListDepartamento.Where(i => i.check).Select(i => i.codigo).ToList());
        using var db = new JaltanixContext();
        // The rows Closed returns, narrowed further to the ticked cost centers and departments.
        ListDetalle = await Closed(db).Where(d => (costos.Count == 0 || costos.Contains(d.Numcen)) && (departamentos.Count == 0 || departamentos.Contains(d.DepCodigo))).ToListAsync();
        Notify(ListDetalle.Count == 0 ? "No hay registros para mostrar" : "");
    }

    /// <summary>The rows the chosen report prints, or null when there are none.</summary>
    public DataTable? GetFilter()
    {
        // Nothing to print until CambioReportes has found rows.
        if (ListDetalle.Count == 0) return null;
        var title = SelectedNomina?.TipoDescripcion.Trim() ?? "";
        // SelectOption 1 gives one line per payroll row. Otherwise ListadoIndex 0 sums the whole
        // payroll into ten concept lines, and any other value gives ten lines per trimmed employee
        // name.
        var table = SelectOption == 1
            ? Table(["EmpCod", "EmpNom", "DepCodigo", "Numcen", "Secuencia", "Sueldo", "Ingresos", "Comision", "AFP", "SFS", "ISR", "Seguro", "Prestamos", "Descuentos", "Neto"],
                ListDetalle.Select(d => new object?[] { d.EmpCod, d.EmpNom.Trim(), d.DepCodigo, d.Numcen, d.TipoNominaSecuencia, d.EmpSue, d.OtrosIngresos, d.Comision,
                    d.DescAfp, d.DescSfs, d.DescIsr, d.DescSegMedico, d.DescPrestamos, d.OtrosDescuentos, Net(d) }))
            : CheckResumenNomina
                ? Table(["Concepto", "Monto", "Operador"], Summary(ListDetalle).Select(s => new object?[] { s.Description, s.Amount, s.Operator }))
                : Table(["Nombre", "Concepto", "Monto", "Operador"], ListDetalle.GroupBy(d => d.EmpNom.Trim())
                    .SelectMany(g => Summary([.. g]).Select(s => new object?[] { g.Key, s.Description, s.Amount, s.Operator })));
        // Every branch yields rows here, because ListDetalle is not empty, so the table is not
        // null.
        return With(table!, ("Nomina", title), ("Desde", $"{DesdeFilter:dd/MM/yyyy}"), ("Hasta", $"{HastaFilter:dd/MM/yyyy}"));
    }
}

/// <summary>
/// Per-employee news: what the employee's record holds in the range (other incomes and discounts of the
/// payrolls of the range, loans, absences, permissions, medical licenses, admonitions, sanctions), one row each.
/// </summary>
public partial class EmployeeNewsReportPageViewModel : PayrollReportViewModel
{
    [ObservableProperty] private bool visibilityFilter;
    [ObservableProperty] private bool isDrawerOpen;
    [ObservableProperty] private string drawerTitle = "";
    [ObservableProperty] private List<NovedadRowViewModel> drawerItems = [];
    [ObservableProperty] private List<NovedadRowViewModel> filteredNovedades = [];
    [ObservableProperty] private NomEmpleadoViewModel? empleadoView;
    public List<TiposNominaViewModel> Nominas => ListNomina;
    /// <summary>
    /// The date picker's DateTime view of the DateOnly filter. A cleared picker sets today.
    /// </summary>
    public DateTime? Desde { get => DesdeFilter.ToDateTime(TimeOnly.MinValue); set => DesdeFilter = DateOnly.FromDateTime(value ?? DateTime.Today); }
    public DateTime? Hasta { get => HastaFilter.ToDateTime(TimeOnly.MinValue); set => HastaFilter = DateOnly.FromDateTime(value ?? DateTime.Today); }

    public async Task LoadTipoNomina()
    {
        // Employees load first, because the employee box is validated against them.
        await LoadEmployee();
        await LoadNominaList();
    }

    protected override void OnEmployee(NomEmpleadoViewModel? employee) => EmpleadoView = employee;

    public async Task LoadData()
    {
        // Without an employee the news list is cleared, since every query below filters by this
        // code.
        if (EmpleadoBox == "") { FilteredNovedades = []; Notify("Debe seleccionar un empleado"); return; }
        using var db = new JaltanixContext();
        var (emp, desde, hasta) = (EmpleadoBox, DesdeFilter, HastaFilter);
        // Payrolls of any state that overlap the range, meaning they start on or before Hasta and
        // end on or after Desde. A payroll from 25 Jan to 7 Feb counts for a range starting 1 Feb.
        // When a type is chosen, only its payrolls count.
        var payrolls = db.Encabezados.Where(h => h.CiaCodigo == SharedData.CiaCodigo && h.FechaInicio <= hasta && h.FechaFinal >= desde && (SelectedNomina == null || h.Id == SelectedNomina.Id));
        // Builds one display row and trims the concept name.
        static NovedadRowViewModel Row(string tipo, string? concepto, DateOnly? fecha, decimal? monto, decimal? dias, string? estado, string? notas) =>
            new() { Tipo = tipo, Concepto = concepto?.Trim(), Fecha = fecha, Monto = monto, DiaHora = dias, Estado = estado, Observaciones = notas };
        // Each kind is queried on its own and the results are concatenated in this order, so rows
        // stay grouped by kind. Incomes and discounts show 'Pagado' or 'Descontado' once their
        // payroll is closed, and loans show 'Saldado' once the balance is no longer above 0.
        // Permission hours are kept only when the stored text parses as a number.
        FilteredNovedades =
        [
            .. (await (from o in db.OtrosIngresos join h in payrolls on new { o.Id, o.TipoSecuencia } equals new { h.Id, h.TipoSecuencia } where o.EmpCod == emp
                       select new { o.Tipo.TipoNombre, h.FechaInicio, o.Tipo.TipoMonto, h.TipoEstado }).ToListAsync())
                .Select(o => Row("Ingreso", o.TipoNombre, o.FechaInicio, o.TipoMonto, null, o.TipoEstado == 'C' ? "Pagado" : "Pendiente", null)),
            .. (await (from o in db.OtrosDescuentos join h in payrolls on new { o.Id, o.TipoSecuencia } equals new { h.Id, h.TipoSecuencia } where o.EmpCod == emp
                       select new { o.Tipo.TipoNombre, h.FechaInicio, o.Tipo.TipoMonto, h.TipoEstado }).ToListAsync())
                .Select(o => Row("Descuento", o.TipoNombre, o.FechaInicio, o.TipoMonto, null, o.TipoEstado == 'C' ? "Descontado" : "Pendiente", null)),
            .. (await db.NomPrestamos.Where(p => p.CiaCodigo == SharedData.CiaCodigo && p.EmpCod == emp && p.PreFecha >= desde && p.PreFecha <= hasta).ToListAsync())
                .Select(p => Row("Préstamo", p.PreDoc, p.PreFecha, p.PreMonto, null, p.PreBalance > 0 ? "Pendiente" : "Saldado", p.PreNota)),
            .. (await db.NomEmpAusencias.Where(a => a.EmpCod == emp && a.AusFecha >= desde && a.AusFecha <= hasta).Select(a => new { a.IdTipoAusenciaNavigation.TipoAusNombre, a.AusFecha, a.AusNota }).ToListAsync())
                .Select(a => Row("Ausencia", a.TipoAusNombre, a.AusFecha, null, null, null, a.AusNota)),
            .. (await db.NomEmppermisos.Where(p => p.EmpCod == emp && p.PermFechai >= desde && p.PermFechai <= hasta).Select(p => new { p.IdTipopermisoNavigation.TipopNombre, p.PermFechai, p.PermTiempohora, p.PermNota }).ToListAsync())
                .Select(p => Row("Permiso", p.TipopNombre, p.PermFechai, null, decimal.TryParse(p.PermTiempohora, out var h) ? h : null, null, p.PermNota)),
            .. (await db.NomLicenciasMedicas.Where(l => l.EmpCod == emp && l.LicFechaInicial >= desde && l.LicFechaInicial <= hasta).Select(l => new { l.IdTipoLicenciaNavigation.TipoLicNombre, l.LicFechaInicial, l.LicDias, l.LicNota }).ToListAsync())
                .Select(l => Row("Licencia", l.TipoLicNombre, l.LicFechaInicial, null, l.LicDias, null, l.LicNota)),
            .. (await db.NomEmpAmonestaciones.Where(a => a.EmpCod == emp && a.AmoFecha >= desde && a.AmoFecha <= hasta).Select(a => new { a.IdTipoAmonestacionNavigation.TipoAmoNombre, a.AmoFecha, a.AmoNota }).ToListAsync())
                .Select(a => Row("Amonestación", a.TipoAmoNombre, a.AmoFecha, null, null, null, a.AmoNota)),
            .. (await db.NomEmpSanciones.Where(s => s.EmpCod == emp && s.SanFecha >= desde && s.SanFecha <= hasta).Select(s => new { s.IdTipoSancionNavigation.TipoSanNombre, s.SanFecha, s.SanNota }).ToListAsync())
                .Select(s => Row("Sanción", s.TipoSanNombre, s.SanFecha, null, null, null, s.SanNota)),
        ];
        // An empty list is reported so the page does not look stuck.
        Notify(FilteredNovedades.Count == 0 ? "El empleado no tiene novedades en el rango" : "");
    }

    /// <summary>A double-clicked row: the drawer lists the employee's news of its kind.</summary>
    public void ShowDetail(NovedadRowViewModel row) => (DrawerTitle, DrawerItems, IsDrawerOpen) = (row.Tipo ?? "", [.. FilteredNovedades.Where(n => n.Tipo == row.Tipo)], true);

    /// <summary>
    /// Null when there is no news. The employee and range repeat on every row.
    /// </summary>
    public DataTable? GetFilter() => Table(["EmpCod", "EmpNom", "Tipo", "Concepto", "Fecha", "Monto", "DiaHora", "Estado", "Observaciones", "Desde", "Hasta"],
        FilteredNovedades.Select(n => new object?[] { EmpleadoBox, EmpleadoBlock, n.Tipo, n.Concepto, $"{n.Fecha:dd/MM/yyyy}", n.Monto, n.DiaHora, n.Estado, n.Observaciones, $"{DesdeFilter:dd/MM/yyyy}", $"{HastaFilter:dd/MM/yyyy}" }));
}

/// <summary>Pay slips: one slip a employee of a closed payroll period (or of the employee chosen).</summary>
public partial class PrintPaymentSlipPageViewModel : PayrollReportViewModel
{
    public List<Detalle> ListDetalle { get; private set; } = [];

    public async Task LoadData()
    {
        await LoadEmployee();
        await LoadNominaList();
        using var db = new JaltanixContext();
        // Closed periods are loaded, because a slip requires one to be chosen.
        await LoadClosedPeriods(db);
    }

    public async Task LoadRecord()
    {
        // A closed period is required. Both ends of the range are then set to its pay date.
        if (SelectedEncabezado is not { } h) { ListDetalle = []; Notify("Debe seleccionar una nómina cerrada"); return; }
        (DesdeFilter, HastaFilter) = (h.FechaPago, h.FechaPago);
        using var db = new JaltanixContext();
        // One row per employee of the chosen period, each printed as a slip.
        ListDetalle = await Closed(db).Where(d => d.TipoNominaSecuencia == h.TipoSecuencia).ToListAsync();
        Notify(ListDetalle.Count == 0 ? "No hay registros para mostrar" : "");
    }

    /// <summary>
    /// One slip line per employee, with the period dates, pay date and Net. The result is null when
    /// there are none.
    /// </summary>
    public DataTable? GetFilter() => Table(["EmpCod", "EmpNom", "Nomina", "Desde", "Hasta", "FechaPago", "Sueldo", "Ingresos", "Comision", "Vacaciones", "AFP", "SFS", "ISR", "Seguro", "Prestamos", "Descuentos", "Neto"],
        ListDetalle.Select(d => new object?[] { d.EmpCod, d.EmpNom.Trim(), d.Encabezado.IdNavigation.TipoDescripcion.Trim(), $"{d.Encabezado.FechaInicio:dd/MM/yyyy}", $"{d.Encabezado.FechaFinal:dd/MM/yyyy}",
            $"{d.Encabezado.FechaPago:dd/MM/yyyy}", d.EmpSue, d.OtrosIngresos, d.Comision, d.MontoVacaciones, d.DescAfp, d.DescSfs, d.DescIsr, d.DescSegMedico, d.DescPrestamos, d.OtrosDescuentos, Net(d) }));
}
