/*
 * Builds the monthly self-determination sheet and its TSS text file from the company's closed
 * payroll rows. LoadData must run first: it loads the payroll types, the cost centres and the date
 * setting that PrincipalLoad reads. PrincipalLoad keeps the month's matching detail rows in rows.
 * It groups them into one DataIR per employee, adds the month's bonuses unless they were paid
 * through payroll, and writes ListRegistro. The drill-down methods then read rows for the selected
 * employee and payroll row. Changing an option clears the results until PrincipalLoad runs again.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;

/// <summary>
/// Self-determination sheet: one TSS row per employee with what the company's closed payrolls of the month
/// paid (of the payroll type, employee and cost centres chosen), and the TSS file: a header (E, AM or AR for
/// retroactive, RNC, MMyyyy), a D line per row and a summary (S, lines). The month is that of the pay date,
/// or of the period's end when Configuracione.SetFechaArchivoAutodeterminacion is 1.
/// </summary>
public partial class ListingSelf_determinationPageViewModel : PayrollReportViewModel
{
    /// <summary>
    /// Raised when the month has bonuses. It is invoked synchronously, so a handler that sets
    /// BonificacionPagadaNomina before returning decides whether those bonuses are added.
    /// </summary>
    public event EventHandler<EventArgs>? MessageTrueFalse;
    [ObservableProperty] private bool visibilityFilter = true;
    [ObservableProperty] private bool isDelete;
    [ObservableProperty] private DateTime yearFilter = DateTime.Today;
    /// <summary>
    /// The ticked cost-centre codes joined with commas; CostoBlock shows a description only when
    /// exactly one is ticked.
    /// </summary>
    [ObservableProperty] private string costoBox = "";
    [ObservableProperty] private string costoBlock = "";
    // Cost centre taken from the employee's record, the payroll row, or either.
    [ObservableProperty] private bool radioEmp;
    /// <summary>
    /// With neither radio set, a row matches when either the payroll row's centre or the employee's
    /// centre is ticked.
    /// </summary>
    [ObservableProperty] private bool radioNom = true;
    /// <summary>
    /// Picks "AR" instead of "AM" in the file's header.
    /// </summary>
    [ObservableProperty] private bool autoRetroactivo;
    [ObservableProperty] private List<DataIR> listadoGeneral = [];
    [ObservableProperty] private DataIR? selectedRow;
    [ObservableProperty] private List<Detalle> listVolante = [];
    [ObservableProperty] private Detalle? selectedVolante;
    [ObservableProperty] private List<ResumenNomina> listPago = [];
    /// <summary>Set by the page's question: 'S' when the month's bonus was paid through a payroll (already in its rows).</summary>
    public char BonificacionPagadaNomina { get; set; } = 'S';
    public List<string> ListRegistro { get; private set; } = [];
    public List<dataCheckGrid> ListCentroCosto { get; private set; } = [];
    public List<NomEmpleadoViewModel> ListEmployee => Employees;
    public TiposNominaViewModel? SelectedTipoNomina { get => SelectedNomina; set => SelectedNomina = value; }
    /// <summary>
    /// The detail rows of the last PrincipalLoad, kept for the drill-down into one employee's
    /// payrolls.
    /// </summary>
    private List<Detalle> rows = [];
    /// <summary>
    /// 1 dates a payroll by its period's end, any other value by its pay date. A company with no
    /// configuration row reads 0.
    /// </summary>
    private int fechaArchivo;

    public async Task LoadData()
    {
        await LoadNominaList();
        using var db = new JaltanixContext();
        ListCentroCosto = await db.Cntrecens.Where(c => c.CiaCodigo == SharedData.CiaCodigo).Select(c => new dataCheckGrid { codigo = c.Numecen, descripcion = c.Desccen.Trim() }).ToListAsync();
        fechaArchivo = await db.Configuraciones.Where(c => c.CiaCodigo == SharedData.CiaCodigo).Select(c => c.SetFechaArchivoAutodeterminacion).FirstOrDefaultAsync();
    }

    /// <summary>After the check window: the ticked codes go to the cost-centre box.</summary>
    public void LoadDataContext(string link) => (CostoBox, CostoBlock) = (string.Join(",", ListCentroCosto.Where(i => i.check).Select(i => i.codigo)),
        ListCentroCosto.Count(i => i.check) == 1 ? ListCentroCosto.First(i => i.check).descripcion : "");

    public override void ValidationSearchCode(string name, string code)
    {
        // Only the cost-centre box is handled here; other boxes go to the base.
        if (name != "textBoxCosto") { base.ValidationSearchCode(name, code); return; }
        // A typed code ticks exactly that centre and unticks all others, so an unknown code leaves
        // nothing ticked and the notice reports it.
        ListCentroCosto.ForEach(i => i.check = i.codigo == code);
        LoadDataContext("centrolink");
        Notify(ListCentroCosto.Any(i => i.check) ? "" : $"El centro de costo {code} no existe");
    }

    /// <summary>A changed option leaves the rows and the file to be processed again.</summary>
    public void ValidationRadios(string group) => (ListadoGeneral, ListRegistro, ListVolante, ListPago) = ([], [], [], []);

    public async Task PrincipalLoad()
    {
        // A half-open month from the first day of YearFilter's month. For example, 2025-03-17
        // gives [2025-03-01, 2025-04-01).
        var desde = new DateOnly(YearFilter.Year, YearFilter.Month, 1);
        var hasta = desde.AddMonths(1);
        var costos = ListCentroCosto.Where(i => i.check).Select(i => i.codigo).ToList();
        using var db = new JaltanixContext();
        // An empty EmpleadoBox or no selected payroll type drops that condition, and no ticked
        // centre drops the centre condition.
        var q = db.Detalles.Include(d => d.Encabezado).Include(d => d.NomEmpleado).Include(d => d.TipoNomina)
            .Where(d => d.CiaCodigo == SharedData.CiaCodigo && d.Encabezado.TipoEstado == 'C' && (EmpleadoBox == "" || d.EmpCod == EmpleadoBox)
                && (SelectedNomina == null || d.TipoNominaId == SelectedNomina.Id)
                && (costos.Count == 0 || (RadioEmp ? costos.Contains(d.NomEmpleado.Numcen) : RadioNom ? costos.Contains(d.Numcen) : costos.Contains(d.Numcen) || costos.Contains(d.NomEmpleado.Numcen))));
        rows = await (fechaArchivo == 1 ? q.Where(d => d.Encabezado.FechaFinal >= desde && d.Encabezado.FechaFinal < hasta)
            : q.Where(d => d.Encabezado.FechaPago >= desde && d.Encabezado.FechaPago < hasta)).OrderBy(d => d.EmpCod).ToListAsync();
        // The month's bonuses are summed per employee by their pay date, and a null employee code
        // is keyed as "".
        var bonos = await db.NomBonificacions.Where(b => b.CiaCodigo == SharedData.CiaCodigo && b.FecPago >= desde && b.FecPago < hasta)
            .GroupBy(b => b.EmpCod).ToDictionaryAsync(g => g.Key ?? "", g => g.Sum(b => b.Monto));
        if (bonos.Count > 0) MessageTrueFalse?.Invoke(this, EventArgs.Empty);
        // With 'S' the bonuses are already in the payroll rows, so they are cleared to avoid
        // counting them twice.
        if (BonificacionPagadaNomina == 'S') bonos.Clear();

        ListadoGeneral = [.. rows.GroupBy(d => d.EmpCod).Select(g =>
        {
            var e = g.First().NomEmpleado;
            // The surname is split at the first space only. For example, "Pérez García de León"
            // gives "Pérez" and "García de León".
            var apellidos = (e.EmpApellidos ?? "").Trim().Split(' ', 2);
            // The same sum is reported as the social-security, income-tax, INFOTEP and cotizable
            // salary. The vehicle amount and the bonus go to OTRAS_REMUNERACIONES_ISR instead.
            // CLAVE comes from the first row's payroll type and falls back to "001".
            var salario = g.Sum(d => d.EmpSue + d.Comision + d.MontoVacaciones + d.OtrosIngresos);
            var bono = bonos.GetValueOrDefault(g.Key);
            return new DataIR
            {
                CODIGO_EMPLEADO = g.Key, CLAVE = g.First().TipoNomina.IdentificadorTss is { Length: > 0 } c ? c.Trim() : "001", TIPO_DOCUMENTO = "C",
                NUMERO_DOCUMENTO = (e.EmpCed ?? "").Replace("-", "").Trim(), NOMBRES = (e.EmpNombres ?? "").Trim(), PRIMER_APELLIDO = apellidos[0],
                SEGUNDO_APELLIDO = apellidos.Length > 1 ? apellidos[1] : "", SEXO = e.EmpSex is 'M' or 'F' ? $"{e.EmpSex}" : "", FECHA_NACIMIENTO = e.EmpFechan ?? default,
                SALARIO_SS = salario, SALARIO_ISR = salario, SALARIO_INFOTEP = salario, tipo_ingreso_detalle = "0001",
                OTRAS_REMUNERACIONES_ISR = g.Sum(d => d.MontoVehiculo ?? 0) + bono, REMUNERACIONES_OTROS_EMPLEADORES = g.Sum(d => d.RemuneracionesOtrosAgentes),
                salario_soporte = g.Sum(d => d.EmpSue), VAcaciones_soporte = g.Sum(d => d.MontoVacaciones), comision_soporte = g.Sum(d => d.Comision),
                salario_cotizable = salario, Otras_remuneraciones_soporte = g.Sum(d => d.OtrosIngresos), bonificacio_soporte = bono,
                Remuneacion_otros_agente_soporte = g.Sum(d => d.RemuneracionesOtrosAgentes), Isr_soporte = g.Sum(d => d.DescIsr),
            };
        })];
        // No rows give an empty file rather than a header alone. The header is E, AM or AR, the
        // RNC in at least 11 characters, and MMyyyy of the month's first day. Each D line is built
        // from fixed-width fields, and the S line carries the row count zero-padded to 6 digits.
        ListRegistro = ListadoGeneral.Count == 0 ? [] : [$"E{(AutoRetroactivo ? "AR" : "AM")}{SharedData.RNC.Trim(),-11}{desde:MMyyyy}",
            .. ListadoGeneral.Select(r => $"D{r.CLAVE,-3}{r.TIPO_DOCUMENTO}{r.NUMERO_DOCUMENTO,-25}{r.NOMBRES,-50}{r.PRIMER_APELLIDO,-40}{r.SEGUNDO_APELLIDO,-40}{r.SEXO,1}{r.FECHA_NACIMIENTO:ddMMyyyy}"
                + $"{A(r.SALARIO_SS)}{A(r.APORTE_VOLUNTARIO)}{A(r.SALARIO_ISR)}{A(r.OTRAS_REMUNERACIONES_ISR)}{r.RNC_CEDULA,-11}{A(r.REMUNERACIONES_OTROS_EMPLEADORES)}{A(r.INGRESOS_EXENTO_ISR)}{A(r.SALDO_FAVOR)}{A(r.SALARIO_INFOTEP)}{r.tipo_ingreso_detalle}"),
            $"S{ListadoGeneral.Count:000000}"];
        // An empty sheet is reported; otherwise an empty message is sent.
        Notify(ListadoGeneral.Count == 0 ? "No hay nóminas cerradas en el mes" : "");
    }

    /// <summary>
    /// Thirteen zero-padded integer digits and two decimals. For example, 25000.5 gives
    /// "0000000025000.50".
    /// </summary>
    private static string A(decimal amount) => amount.ToString("0000000000000.00");

    /// <summary>The selected employee's payroll rows of the month.</summary>
    public void ConsultasNominaEmp() => (ListVolante, ListPago) = ([.. rows.Where(d => d.EmpCod == SelectedRow?.CODIGO_EMPLEADO)], []);

    /// <summary>The concepts of the selected payroll row.</summary>
    public void ConsultaVolantePage() => ListPago = SelectedVolante is null ? [] : Summary([SelectedVolante]);
}
