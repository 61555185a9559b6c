/*
 * Builds the HR report pages, each a filter panel whose search fills one list of rows for
 * printing. The abstract base registers the employee and department fields, the page's own fields
 * and a grouping choice. It subscribes to the panel's SearchRequested event, so a search from the
 * panel, or from a page's Load method through BuildCriteria, runs Search. Search stores the
 * criteria for FilterData and calls the page's Query with the chosen employee and department
 * codes. LoadData must run first to fill the choice lists. Three further pages stand alone: the
 * Christmas salary (regalía) for a year, and the yearly bonus sheet with its text file.
 */
using System.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

/// <summary>
/// The HR report pages' filter panel (employee, department, a grouping choice and the page's own
/// fields), the rows of the last search and the filters printed with them.
/// </summary>
public abstract partial class HrReportPageViewModel : ObservableObject
{
    /// <summary>
    /// The panel owns every field registered in the constructor; each page reads its chosen values
    /// back from the FilterCriteria a search produces, by the field's first name ("Empleado",
    /// "Fecha", ...).
    /// </summary>
    public FilterPanelViewModel Filters { get; } = new();
    protected readonly MultiChoiceFilterField empleado = new("Empleado", "Empleado", pinned: true) { ShowPhotos = true };
    protected readonly MultiChoiceFilterField departamento = new("Departamento", "Departamento");
    protected readonly ChoiceFilterField agruparPor;
    /// <summary>
    /// The criteria of the last search. Search replaces them before querying, and FilterData prints
    /// from them.
    /// </summary>
    protected FilterCriteria applied = new([]);

    [ObservableProperty] private bool showProgressBar;

    protected HrReportPageViewModel(string[] grupos, params FilterFieldViewModel[] fields)
    {
        // "Sin Agrupar" is put in front, so it gets code "0" and the page's groups get 1..n. For
        // example, ["Por Empleado", "Por Tipo de Ausencia", "Por Departamento"] gives codes 0, 1,
        // 2 and 3, and "0" is the default.
        agruparPor = new("AgruparPor", "Agrupar Por", grupos.Prepend("Sin Agrupar").Select((g, i) => new FilterOption($"{i}", g))) { DefaultCode = "0" };
        // The fields are registered in this order: employee, the page's fields, grouping,
        // department.
        Filters.Register([empleado, .. fields, agruparPor, departamento]);
        // The handler is an async void lambda, so an exception it did not catch would be raised on
        // the synchronization context instead of being returned to the panel. A failed search is
        // therefore written to the debug output and leaves the last rows in place.
        Filters.SearchRequested += async (_, criteria) =>
        {
            try
            {
                await Search(criteria);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        };
        Filters.IsOpen = true;
    }

    /// <summary>
    /// The grouping index the report uses: 0 for "Sin Agrupar", 1..n for the page's groups, and 0
    /// when the selected code is missing or not a number.
    /// </summary>
    public int AgruparSelecionado => int.TryParse(agruparPor.SelectedCode, out var value) ? value : 0;
    public string AgruparPorLabel => agruparPor.HasValue ? agruparPor.ValueSummary : "Sin Agrupar";
    public string AgruparText => AgruparPorLabel;

    /// <summary>Fills the panel's employee and department choices (and the page's own lists).</summary>
    public virtual async Task LoadData()
    {
        // Only the session company's employees are offered, ordered by code, with trimmed names
        // and their photos. Departments are also limited to the company but left in the database's
        // order.
        using var db = new JaltanixContext();
        empleado.Items = await db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo).OrderBy(e => e.EmpCod)
            .Select(e => new dataCheckGrid { codigo = e.EmpCod, descripcion = e.EmpNom!.Trim(), foto = e.EmpImagen }).ToListAsync();
        departamento.Items = await db.NomDepartamentos.Where(d => d.CiaCodigo == SharedData.CiaCodigo)
            .Select(d => new dataCheckGrid { codigo = d.DepCodigo, descripcion = d.DepNombre.Trim() }).ToListAsync();
    }

    /// <summary>
    /// The progress bar is cleared in finally, so a failing Query cannot leave it shown. applied is
    /// set before the query, so FilterData reflects these criteria even if the query fails. An
    /// empty employee or department list means no restriction in each page's Query.
    /// </summary>
    protected async Task Search(FilterCriteria criteria)
    {
        ShowProgressBar = true;
        applied = criteria;
        using var db = new JaltanixContext();
        try
        {
            await Query(db, criteria, criteria.Codes("Empleado"), criteria.Codes("Departamento"));
        }
        finally
        {
            ShowProgressBar = false;
        }
    }

    protected abstract Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos);

    /// <summary>The filters of the last search, one row, for the report's header.</summary>
    public DataTable FilterData()
    {
        var table = new DataTable();
        // Dates print as dd/MM/yyyy, and an open end of the range prints as an empty string.
        var (desde, hasta) = applied.Range("Fecha");
        foreach (var column in new[] { "Empleado", "Departamento", "Desde", "Hasta" }) table.Columns.Add(column);
        table.Rows.Add(applied.DetailOf("Empleado"), applied.DetailOf("Departamento"), desde?.ToString("dd/MM/yyyy") ?? "", hasta?.ToString("dd/MM/yyyy") ?? "");
        return table;
    }

    /// <summary>
    /// Same table as FilterData, under the name the report side calls.
    /// </summary>
    public DataTable GetFilter() => FilterData();
}

public partial class EmployeeAbsenceReportPageViewModel : HrReportPageViewModel
{
    private readonly MultiChoiceFilterField tipo;
    /// <summary>
    /// The private constructor lets one MultiChoiceFilterField instance go both to the base, which
    /// registers it in the panel, and to the tipo field, which LoadData fills. A field initializer
    /// could not be passed to the base constructor.
    /// </summary>
    public EmployeeAbsenceReportPageViewModel() : this(new("TipoAusencia", "Tipo de Ausencia", pinned: true)) { }
    private EmployeeAbsenceReportPageViewModel(MultiChoiceFilterField tipo)
        : base(["Por Empleado", "Por Tipo de Ausencia", "Por Departamento"], tipo, new DateRangeFilterField("Fecha", "Fecha", pinned: true)) => this.tipo = tipo;

    [ObservableProperty] private List<NomEmpAusenciaViewModel> listAusencia = [];

    public override async Task LoadData()
    {
        await base.LoadData();
        using var db = new JaltanixContext();
        // The absence types are not limited to the company. The id is turned into a string code
        // here, and Query parses it back.
        tipo.Items = await db.NomTipoAusencias.Select(t => new dataCheckGrid { codigo = t.IdTipoAusencia.ToString(), descripcion = t.TipoAusNombre.Trim() }).ToListAsync();
    }

    public Task LoadAusencia() => Search(Filters.BuildCriteria());

    protected override async Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos)
    {
        // The codes are the integer ids written by LoadData; an empty list means all types.
        var tipos = criteria.Codes("TipoAusencia").Select(int.Parse).ToList();
        var (desde, hasta) = criteria.Range("Fecha");
        // The whole filter runs in one database query. Each empty list drops its condition, and
        // the date bounds are inclusive and compare only AusFecha, the start date. The names of
        // the employee and the type come from navigations in the same projection.
        ListAusencia = await db.NomEmpAusencias.Where(a => a.CiaCodigo == SharedData.CiaCodigo
                && (empleados.Count == 0 || empleados.Contains(a.EmpCod)) && (tipos.Count == 0 || tipos.Contains(a.IdTipoAusencia))
                && (departamentos.Count == 0 || departamentos.Contains(a.NomEmpleado.DepCodigo!))
                && (desde == null || a.AusFecha >= desde) && (hasta == null || a.AusFecha <= hasta))
            .OrderBy(a => a.AusFecha).Select(a => new NomEmpAusenciaViewModel
            {
                IdAusencia = a.IdAusencia, CiaCodigo = a.CiaCodigo, EmpCod = a.EmpCod, IdTipoAusencia = a.IdTipoAusencia, AusFecha = a.AusFecha,
                AusFechaf = a.AusFechaf, AusNota = a.AusNota, EmpNom = a.NomEmpleado.EmpNom, TipoAusenciaNom = a.IdTipoAusenciaNavigation.TipoAusNombre
            }).ToListAsync();
    }
}

public partial class EmployeePermissionsReportPageViewModel : HrReportPageViewModel
{
    private readonly MultiChoiceFilterField tipo;
    /// <summary>
    /// Same construction as the absence page: one tipo instance serves the panel and LoadData.
    /// </summary>
    public EmployeePermissionsReportPageViewModel() : this(new("TipoPermiso", "Tipo de Permiso", pinned: true)) { }
    private EmployeePermissionsReportPageViewModel(MultiChoiceFilterField tipo)
        : base(["Por Empleado", "Por Tipo de Permiso", "Por Departamento"], tipo, new DateRangeFilterField("Fecha", "Fecha", pinned: true)) => this.tipo = tipo;

    [ObservableProperty] private List<NomEmppermisoViewModel> listPermisos = [];

    public override async Task LoadData()
    {
        await base.LoadData();
        using var db = new JaltanixContext();
        tipo.Items = await db.NomTippermisos.Select(t => new dataCheckGrid { codigo = t.IdTipopermiso.ToString(), descripcion = t.TipopNombre.Trim() }).ToListAsync();
    }

    public Task LoadPermisos() => Search(Filters.BuildCriteria());

    protected override async Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos)
    {
        // The type codes are the ids LoadData turned into strings; an empty list means all types.
        var tipos = criteria.Codes("TipoPermiso").Select(int.Parse).ToList();
        var (desde, hasta) = criteria.Range("Fecha");
        // Permissions are matched and ordered by PermFechai, the start date, so a permission that
        // starts before desde is left out even if it runs into the range. Empty lists drop their
        // condition, as on the absence page.
        ListPermisos = await db.NomEmppermisos.Where(p => p.CiaCodigo == SharedData.CiaCodigo
                && (empleados.Count == 0 || empleados.Contains(p.EmpCod!)) && (tipos.Count == 0 || tipos.Contains(p.IdTipopermiso))
                && (departamentos.Count == 0 || departamentos.Contains(p.NomEmpleado.DepCodigo!))
                && (desde == null || p.PermFechai >= desde) && (hasta == null || p.PermFechai <= hasta))
            .OrderBy(p => p.PermFechai).Select(p => new NomEmppermisoViewModel
            {
                IdPermiso = p.IdPermiso, CiaCodigo = p.CiaCodigo, EmpCod = p.EmpCod, IdTipopermiso = p.IdTipopermiso, PermFechai = p.PermFechai,
                PermFechaf = p.PermFechaf, PermHorai = p.PermHorai, PermHoraf = p.PermHoraf, PermNota = p.PermNota, PermAutoriza = p.PermAutoriza,
                PermTiempohora = p.PermTiempohora, PermTiempominuto = p.PermTiempominuto, DiaPermisos = p.DiaPermisos,
                EmpNom = p.NomEmpleado.EmpNom, TipoPermisoNombre = p.IdTipopermisoNavigation.TipopNombre
            }).ToListAsync();
    }
}

/// <summary>Employees whose birthday falls in the chosen month (every month when none), with this year's date.</summary>
public partial class EmployeeBirthdayReportPageViewModel() : HrReportPageViewModel(["Por Departamento", "Por Mes"],
    new ChoiceFilterField("Mes", "Mes", Enumerable.Range(1, 12).Select(m => new FilterOption($"{m}", new DateTime(2000, m, 1).ToString("MMMM"))), pinned: true))
{

    [ObservableProperty] private List<NomEmpleadoViewModel> listEmpleado = [];

    public Task LoadBirthday() => Search(Filters.BuildCriteria());

    /// <summary>
    /// This page has no date range; only the month choice and the employee and department filters
    /// apply.
    /// </summary>
    protected override async Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos)
    {
        // No month chosen, or a code that is not a number, gives 0, which keeps every month.
        var mes = int.TryParse(criteria.Text("Mes"), out var m) ? m : 0;
        // The month is matched in the database, and employees without a birth date are always left
        // out.
        var rows = await EmployeeRows(db, empleados, departamentos).Where(e => e.EmpFechan != null && (mes == 0 || e.EmpFechan.Value.Month == mes)).ToListAsync();
        foreach (var e in rows)
            e.FechaCumple = new DateOnly(DateTime.Today.Year, e.EmpFechan!.Value.Month, e.EmpFechan.Value.Month == 2 && e.EmpFechan.Value.Day == 29 ? 28 : e.EmpFechan.Value.Day);
        // The rows are sorted by this year's date, so January comes first. Enumerable.OrderBy is
        // stable, so ties keep the employee-code order of EmployeeRows.
        ListEmpleado = [.. rows.OrderBy(e => e.FechaCumple)];
    }

    /// <summary>
    /// Shared with the overall report. EmpCargo takes the linked Cargo's name when there is one,
    /// else the stored text. DepNombre is a subquery on company and department code and is null
    /// when no department matches.
    /// </summary>
    internal static IQueryable<NomEmpleadoViewModel> EmployeeRows(JaltanixContext db, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos) =>
        db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo && (empleados.Count == 0 || empleados.Contains(e.EmpCod))
                && (departamentos.Count == 0 || departamentos.Contains(e.DepCodigo!)))
            .OrderBy(e => e.EmpCod).Select(e => new NomEmpleadoViewModel
            {
                CiaCodigo = e.CiaCodigo, EmpCod = e.EmpCod, EmpNom = e.EmpNom, EmpCed = e.EmpCed, DepCodigo = e.DepCodigo, EmpFechan = e.EmpFechan,
                EmpFechai = e.EmpFechai, EmpSue = e.EmpSue, EmpAct = e.EmpAct, EmpSex = e.EmpSex, EmpCargo = e.Cargo != null ? e.Cargo.CargoNombre : e.EmpCargo,
                DepNombre = db.NomDepartamentos.Where(d => d.CiaCodigo == e.CiaCodigo && d.DepCodigo == e.DepCodigo).Select(d => d.DepNombre).FirstOrDefault()
            });
}

/// <summary>The company's employees with age, time in the company, status and sex in words.</summary>
public partial class EmployeeOverallReportPageViewModel() : HrReportPageViewModel(["Por Departamento", "Por Estado", "Por Sexo"],
    new MultiChoiceFilterField("Estado", "Estado", pinned: true) { Items = [.. ListModuleMenu.EstadoLaboral.Select(s => new dataCheckGrid { codigo = s.EstName, descripcion = s.Name })] })
{

    [ObservableProperty] private List<NomEmpleadoViewModel> listEmpleado = [];

    public Task LoadEmployee() => Search(Filters.BuildCriteria());

    protected override async Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos)
    {
        // The status filter is applied in memory after the database query, comparing each code
        // with EmpAct as a string; an empty list keeps all.
        var estados = criteria.Codes("Estado");
        var rows = await EmployeeBirthdayReportPageViewModel.EmployeeRows(db, empleados, departamentos).ToListAsync();
        var today = DateOnly.FromDateTime(DateTime.Today);
        ListEmpleado = [.. rows.Where(e => estados.Count == 0 || estados.Contains(e.EmpAct.ToString())).Select(e =>
        {
            // The age is the year difference, less one if this year's birthday is still ahead. For
            // example, born 1990-08-15 and today 2025-03-10 gives 35 − 1 = 34. A missing birth
            // date gives null.
            e.EdadEmp = e.EmpFechan is { } n ? today.Year - n.Year - (today < n.AddYears(today.Year - n.Year) ? 1 : 0) : null;
            // Whole months since hiring, less one when the day of the month has not been reached.
            // For example, hired 2020-05-20 and today 2025-03-10 gives 5·12 + 3 − 5 = 58, then 57,
            // shown as "4 años, 9 meses".
            var months = (today.Year - e.EmpFechai.Year) * 12 + today.Month - e.EmpFechai.Month - (today.Day < e.EmpFechai.Day ? 1 : 0);
            e.TiempoEmp = $"{months / 12} años, {months % 12} meses";
            // A code with no EstadoLaboral entry is shown as the raw code.
            e.Estado = ListModuleMenu.EstadoLaboral.FirstOrDefault(s => s.EstName == e.EmpAct.ToString())?.Name ?? e.EmpAct.ToString();
            e.SexoEmp = e.EmpSex == 'F' ? "Femenino" : e.EmpSex == 'M' ? "Masculino" : e.EmpSex.ToString();
            return e;
        })];
    }
}

public partial class EmployeeAdmonitionReportPageViewModel : HrReportPageViewModel
{
    private readonly MultiChoiceFilterField tipo;
    /// <summary>
    /// Same construction as the absence page: one tipo instance serves the panel and LoadData.
    /// </summary>
    public EmployeeAdmonitionReportPageViewModel() : this(new("TipoAmonestacion", "Tipo de Amonestación", pinned: true)) { }
    private EmployeeAdmonitionReportPageViewModel(MultiChoiceFilterField tipo)
        : base(["Por Empleado", "Por Tipo de Amonestación", "Por Departamento"], tipo, new DateRangeFilterField("Fecha", "Fecha", pinned: true)) => this.tipo = tipo;

    [ObservableProperty] private List<NomEmpAmonestacioneViewModel> listAmonestacion = [];

    public override async Task LoadData()
    {
        await base.LoadData();
        using var db = new JaltanixContext();
        tipo.Items = await db.NomTipoAmonestacions.Select(t => new dataCheckGrid { codigo = t.IdTipoAmonestacion.ToString(), descripcion = t.TipoAmoNombre.Trim() }).ToListAsync();
    }

    public Task LoadAmonestacion() => Search(Filters.BuildCriteria());

    protected override async Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos)
    {
        var tipos = criteria.Codes("TipoAmonestacion").Select(int.Parse).ToList();
        var (desde, hasta) = criteria.Range("Fecha");
        // Empty lists drop their condition, and the date bounds on AmoFecha are inclusive. Only
        // the employee's name and the type's name are filled in the nested view models.
        ListAmonestacion = await db.NomEmpAmonestaciones.Where(a => a.CiaCodigo == SharedData.CiaCodigo
                && (empleados.Count == 0 || empleados.Contains(a.EmpCod)) && (tipos.Count == 0 || tipos.Contains(a.IdTipoAmonestacion))
                && (departamentos.Count == 0 || departamentos.Contains(a.NomEmpleado.DepCodigo!))
                && (desde == null || a.AmoFecha >= desde) && (hasta == null || a.AmoFecha <= hasta))
            .OrderBy(a => a.AmoFecha).Select(a => new NomEmpAmonestacioneViewModel
            {
                IdAmonestacion = a.IdAmonestacion, CiaCodigo = a.CiaCodigo, EmpCod = a.EmpCod, IdTipoAmonestacion = a.IdTipoAmonestacion, AmoFecha = a.AmoFecha,
                AmoNota = a.AmoNota, NomEmpleado = new NomEmpleadoViewModel { EmpNom = a.NomEmpleado.EmpNom },
                IdTipoAmonestacionNavigation = new NomTipoAmonestacionViewModel { TipoAmoNombre = a.IdTipoAmonestacionNavigation.TipoAmoNombre }
            }).ToListAsync();
    }
}

public partial class EmployeeSanctionsReportPageViewModel : HrReportPageViewModel
{
    private readonly MultiChoiceFilterField tipo;
    /// <summary>
    /// Same construction as the absence page: one tipo instance serves the panel and LoadData.
    /// </summary>
    public EmployeeSanctionsReportPageViewModel() : this(new("TipoSancion", "Tipo de Sanción", pinned: true)) { }
    private EmployeeSanctionsReportPageViewModel(MultiChoiceFilterField tipo)
        : base(["Por Empleado", "Por Tipo de Sanción", "Por Departamento"], tipo, new DateRangeFilterField("Fecha", "Fecha", pinned: true)) => this.tipo = tipo;

    [ObservableProperty] private List<NomEmpSancioneViewModel> listSanciones = [];

    public override async Task LoadData()
    {
        await base.LoadData();
        using var db = new JaltanixContext();
        tipo.Items = await db.NomTipoSanciones.Select(t => new dataCheckGrid { codigo = t.IdTipoSancion.ToString(), descripcion = t.TipoSanNombre.Trim() }).ToListAsync();
    }

    public Task LoadSanciones() => Search(Filters.BuildCriteria());

    protected override async Task Query(JaltanixContext db, FilterCriteria criteria, IReadOnlyList<string> empleados, IReadOnlyList<string> departamentos)
    {
        var tipos = criteria.Codes("TipoSancion").Select(int.Parse).ToList();
        var (desde, hasta) = criteria.Range("Fecha");
        // Sanctions are matched and ordered by SanFecha. SanFechai and SanFechaf are only copied
        // into the rows.
        ListSanciones = await db.NomEmpSanciones.Where(s => s.CiaCodigo == SharedData.CiaCodigo
                && (empleados.Count == 0 || empleados.Contains(s.EmpCod!)) && (tipos.Count == 0 || tipos.Contains(s.IdTipoSancion))
                && (departamentos.Count == 0 || departamentos.Contains(s.NomEmpleado!.DepCodigo!))
                && (desde == null || s.SanFecha >= desde) && (hasta == null || s.SanFecha <= hasta))
            .OrderBy(s => s.SanFecha).Select(s => new NomEmpSancioneViewModel
            {
                IdSancion = s.IdSancion, CiaCodigo = s.CiaCodigo, EmpCod = s.EmpCod, IdTipoSancion = s.IdTipoSancion, SanFecha = s.SanFecha,
                SanFechai = s.SanFechai, SanFechaf = s.SanFechaf, SanNota = s.SanNota, NomEmpleado = new NomEmpleadoViewModel { EmpNom = s.NomEmpleado!.EmpNom },
                IdTipoSancionNavigation = new NomTipoSancioneViewModel { TipoSanNombre = s.IdTipoSancionNavigation.TipoSanNombre }
            }).ToListAsync();
    }
}

/// <summary>An employee's Christmas salary (regalía) for a year: a twelfth of what the closed payrolls paid him that year.</summary>
public record Salary13Row(string EmpCod, string? EmpNom, string? DepCodigo, decimal TotGanado, decimal Regalia);

public partial class GenerateSalary13ReportPageViewModel : ObservableObject
{
    /// <summary>
    /// Only the year of this date is used, by both LoadData and Save.
    /// </summary>
    [ObservableProperty] private DateTime yearSelected = DateTime.Now;
    [ObservableProperty] private DateTime paymentDateSelected = DateTime.Now;
    [ObservableProperty] private List<Salary13Row> listRegalia = [];
    /// <summary>
    /// Replaced at the start of each Save; the page reads it when Notification is raised.
    /// </summary>
    [ObservableProperty] private Result result = new();

    public event EventHandler<EventArgs>? Notification;

    [RelayCommand]
    public async Task LoadData()
    {
        using var db = new JaltanixContext();
        var year = YearSelected.Year;
        // Only active employees (EmpAct 'A') are listed. Ganado sums EmpSue plus MontoVacaciones
        // over closed payrolls (TipoEstado 'C') paid within the year. The nullable cast makes an
        // employee with no rows sum to null, which becomes 0. The regalía is a twelfth rounded to
        // 2 decimals with Math.Round's default to-even rounding: 100000 gives 8333.33.
        ListRegalia = [.. (await db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo && e.EmpAct == 'A').OrderBy(e => e.EmpCod)
            .Select(e => new
            {
                e.EmpCod, e.EmpNom, e.DepCodigo,
                Ganado = db.Detalles.Where(d => d.CiaCodigo == e.CiaCodigo && d.EmpCod == e.EmpCod && d.Encabezado.TipoEstado == 'C'
                    && d.Encabezado.FechaPago >= new DateOnly(year, 1, 1) && d.Encabezado.FechaPago < new DateOnly(year + 1, 1, 1))
                    .Sum(d => (decimal?)(d.EmpSue + d.MontoVacaciones)) ?? 0
            }).ToListAsync())
            .Select(e => new Salary13Row(e.EmpCod, e.EmpNom, e.DepCodigo, e.Ganado, Math.Round(e.Ganado / 12, 2)))];
    }

    /// <summary>Stores the listed amounts as the year's regalía, paid on the chosen date (an existing row of the year is updated).</summary>
    [RelayCommand]
    public async Task Save()
    {
        Result = new();
        // An empty list saves nothing; only the message is set.
        if (ListRegalia.Count == 0) Result.Message = "No hay empleados a los que guardar el salario 13";
        else
        {
            var service = new GenericService<NomRegalium>();
            var ok = true;
            foreach (var row in ListRegalia)
            {
                var entity = new NomRegalium
                {
                    CiaCodigo = SharedData.CiaCodigo, EmpCod = row.EmpCod, Ano = YearSelected.Year, AÃO = $"{YearSelected.Year}", DepCodigo = row.DepCodigo,
                    FecPago = DateOnly.FromDateTime(PaymentDateSelected), TotGanado = row.TotGanado, Regalia = row.Regalia
                };
                // Each row looks up its stored row for the same company, employee and year without
                // tracking. That stored row decides whether the new entity is added or updated.
                var stored = await new GenericService<NomRegalium>().GetFirstOrDefaultAsync(r => r.CiaCodigo == entity.CiaCodigo && r.EmpCod == row.EmpCod && r.Ano == entity.Ano, AsNoTracking: true);
                // A failed row makes ok false, but the loop goes on with the remaining rows, so
                // earlier and later rows can still be stored.
                ok &= stored == null ? await service.AddAsync(entity) : await service.UpdateAsync(entity, stored);
            }
            (Result.Success, Result.Message) = ok ? (true, "Salario 13 guardado con éxito") : (false, "Error inesperado al guardar el salario 13");
        }
        // Raised whether or not anything was saved, so the page shows Result either way.
        Notification?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>The year's bonuses (bonificaciones) per employee and the text file the page saves.</summary>
public partial class BonusSheetReportPageViewModel : ObservableObject
{
    [ObservableProperty] private DateTime yearSelected = DateTime.Now;
    [ObservableProperty] private List<NomEmpleadoViewModel> listEmpleado = [];

    /// <summary>
    /// For example, "Bonificacion2025.txt" for 2025.
    /// </summary>
    public string FileName => $"Bonificacion{YearSelected.Year}.txt";

    /// <summary>
    /// The header is "EBO", the RNC left-aligned in at least 11 characters, and the year. Each D
    /// line has the ID number without dashes in at least 11 characters, the name in at least 50,
    /// and the amount right-aligned in 16 with two decimals. The S line has the count zero-padded
    /// to 6 digits and the total in 16, so three employees give "S000003".
    /// </summary>
    public string FileData => string.Join(Environment.NewLine, [$"EBO{SharedData.RNC.Trim(),-11}{YearSelected.Year}",
        .. ListEmpleado.Select(e => $"D{e.EmpCed.Replace("-", "").Trim(),-11}{e.EmpNom?.Trim(),-50}{e.Monto,16:0.00}"),
        $"S{ListEmpleado.Count:000000}{ListEmpleado.Sum(e => e.Monto),16:0.00}"]);

    public async Task LoadData()
    {
        using var db = new JaltanixContext();
        var year = YearSelected.Year.ToString();
        // Employees of any status are read. The year is compared as text with Ano. An employee
        // with no bonus rows sums to null, and null > 0 is false, so only employees with a
        // positive total are listed.
        ListEmpleado = await db.NomEmpleados.Where(e => e.CiaCodigo == SharedData.CiaCodigo)
            .Select(e => new { e, Monto = db.NomBonificacions.Where(b => b.CiaCodigo == e.CiaCodigo && b.EmpCod == e.EmpCod && b.Ano == year).Sum(b => (decimal?)b.Monto) })
            .Where(x => x.Monto > 0).OrderBy(x => x.e.EmpCod)
            .Select(x => new NomEmpleadoViewModel
            {
                EmpCod = x.e.EmpCod, EmpCed = x.e.EmpCed, EmpNom = x.e.EmpNom, EmpNombres = x.e.EmpNombres, EmpApellidos = x.e.EmpApellidos,
                EmpSex = x.e.EmpSex, EmpFechan = x.e.EmpFechan, Monto = x.Monto
            }).ToListAsync();
    }
}
