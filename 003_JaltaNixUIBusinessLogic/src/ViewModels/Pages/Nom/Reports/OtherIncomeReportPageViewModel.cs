/*
 * Loads the filter choices (employees, payroll types and income types) for the company in
 * SharedData.CiaCodigo into the filter fields. When the filter panel raises a search, it joins
 * other incomes to payroll headers and publishes the matching rows for display. The criteria of
 * the last load are kept so GetFilter can turn the shown rows and a description of those filters
 * into a DataTable for the printed report. Descriptions of single selections are looked up in the
 * items LoadFiltros assigned. A failed search puts its message in Result and raises Notification.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Data;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports
{
    public partial class OtherIncomeReportPageViewModel : ObservableObject
    {
        /// <summary>
        /// Raised by OpenNotification after a search fails; listeners read the text from
        /// Result.Message.
        /// </summary>
        public event EventHandler<EventArgs> Notification;

        /// <summary>
        /// LoadData replaces this list as a whole instead of changing it in place, so the generated
        /// ListOtrosIngresos setter raises its change notification.
        /// </summary>
        [ObservableProperty]
        private List<OtherIncomeRowViewModel> listOtrosIngresos = new();

        /// <summary>
        /// True only while LoadData is querying; its finally block clears it even when the query
        /// throws.
        /// </summary>
        [ObservableProperty]
        private bool showProgressBar = false;

        /// <summary>
        /// LoadData replaces this with a new instance on every call, so a message from an earlier
        /// failure does not carry over.
        /// </summary>
        public Result Result { get; set; } = new Result();

        public FilterPanelViewModel Filters { get; } = new FilterPanelViewModel();

        /// <summary>
        /// The first argument of each field ("Empleado", "Fecha", "TipoNomina", "TipoIngreso") is
        /// the key QueryOtherIncomes and GetFilter use to read the criteria. Renaming one means
        /// changing those lookups as well.
        /// </summary>
        private readonly MultiChoiceFilterField empleado = new("Empleado", "Empleado", pinned: true) { ShowPhotos = true };
        private readonly DateRangeFilterField fecha = new("Fecha", "Fecha", pinned: true);
        private readonly MultiChoiceFilterField tipoNomina = new("TipoNomina", "Tipo Nómina", pinned: true);
        private readonly MultiChoiceFilterField tipoIngreso = new("TipoIngreso", "Tipo Ingreso", pinned: true);

        /// <summary>
        /// Holds the criteria of the most recent LoadData, so the report describes the filters that
        /// produced the rows and not whatever the panel shows now.
        /// </summary>
        private FilterCriteria appliedCriteria = new(Array.Empty<FilterCriterion>());

        public OtherIncomeReportPageViewModel()
        {
            // The defaults are assigned before Reset is called. AddMonths clamps the day, so a run
            // on the 31st of a month that follows a 30-day month starts on the 30th.
            this.fecha.DefaultFrom = DateOnly.FromDateTime(DateTime.Now.AddMonths(-1));
            this.fecha.DefaultTo = DateOnly.FromDateTime(DateTime.Now);
            this.fecha.Reset();

            this.Filters.Register(this.empleado, this.fecha, this.tipoNomina, this.tipoIngreso);
            // The async lambda runs as an async void handler, so exceptions are caught here and
            // surfaced through Result and Notification instead of escaping the event.
            this.Filters.SearchRequested += async (_, criteria) =>
            {
                try
                {
                    await this.LoadData(criteria);
                }
                catch (Exception ex)
                {
                    this.Result.Message = ex.Message;
                    this.OpenNotification();
                }
            };
            this.Filters.IsOpen = true;
        }

        /// <summary>
        /// The three lists load one after another, each with its own context. Codes are stored as
        /// strings and matched back against the criteria later.
        /// </summary>
        public async Task LoadFiltros()
        {
            this.empleado.Items = await LoadEmpleados();
            this.tipoNomina.Items = await LoadTiposNomina();
            this.tipoIngreso.Items = await LoadTiposIngreso();
        }

        private static async Task<List<dataCheckGrid>> LoadEmpleados()
        {
            using var dbContext = new JaltanixContext();

            var listEmpleados = new List<dataCheckGrid>();
            // The foreach enumerates this query synchronously, with no ordering, so employees
            // appear in the order the database returns them. EmpCod becomes the code compared with
            // o.EmpCod in the report query.
            var query = dbContext.NomEmpleados.Where(emp => emp.CiaCodigo == SharedData.CiaCodigo);

            foreach (var item in query)
            {
                listEmpleados.Add(new dataCheckGrid
                {
                    codigo = item.EmpCod,
                    descripcion = item.EmpNom.Trim(),
                    check = false,
                    foto = item.EmpImagen
                });
            }

            return listEmpleados;
        }

        private static async Task<List<dataCheckGrid>> LoadTiposNomina()
        {
            using var dbContext = new JaltanixContext();

            var listTipoNomina = new List<dataCheckGrid>();
            // Id is stored as text and parsed back with int.Parse in QueryOtherIncomes.
            var query = await dbContext.TiposNominas.Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .OrderBy(x => x.TipoDescripcion)
                .ToListAsync();

            foreach (var item in query)
            {
                listTipoNomina.Add(new dataCheckGrid
                {
                    codigo = item.Id.ToString(),
                    descripcion = item.TipoDescripcion.Trim(),
                    check = false
                });
            }

            return listTipoNomina;
        }

        private static async Task<List<dataCheckGrid>> LoadTiposIngreso()
        {
            using var dbContext = new JaltanixContext();

            var listTipoIngreso = new List<dataCheckGrid>();
            // IdTipo is stored as text and parsed back in QueryOtherIncomes to match o.TipoId.
            var query = await dbContext.TiposIngresos.Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .OrderBy(x => x.TipoNombre)
                .ToListAsync();

            foreach (var item in query)
            {
                listTipoIngreso.Add(new dataCheckGrid
                {
                    codigo = item.IdTipo.ToString(),
                    descripcion = item.TipoNombre.Trim(),
                    check = false
                });
            }

            return listTipoIngreso;
        }

        /// <summary>
        /// Takes the panel's current state as the criteria, the same path a search request follows.
        /// </summary>
        public Task LoadData() => this.LoadData(this.Filters.BuildCriteria());

        public async Task LoadData(FilterCriteria criteria)
        {
            // Result is reset and the criteria recorded before the query runs. An exception from
            // the query still reaches the caller after the progress bar is hidden.
            this.Result = new Result();
            this.appliedCriteria = criteria;
            this.ShowProgressBar = true;

            try
            {
                var registros = await this.QueryOtherIncomes(criteria);
                this.ListOtrosIngresos = registros.Select(this.MapToRow).ToList();
            }
            finally
            {
                this.ShowProgressBar = false;
            }
        }

        // One row per other income of the company's payrolls, dated by the payroll's pay date;
        // the amount is the income type's.
        private async Task<List<OtherIncomeQueryResult>> QueryOtherIncomes(FilterCriteria criteria)
        {
            using var dbContext = new JaltanixContext();
            // In each filter an empty code list means no restriction, and a null range end means
            // that side is open. For example, no payrolls chosen and income types [3] gives income
            // type 3 across all payrolls.
            var (desde, hasta) = criteria.Range("Fecha");
            var empleados = criteria.Codes("Empleado");
            var nominas = criteria.Codes("TipoNomina").Select(int.Parse).ToList();
            var tipos = criteria.Codes("TipoIngreso").Select(int.Parse).ToList();

            // An income matches the header with the same company, payroll Id and sequence. The
            // payroll-type filter compares against o.Id, and the date range against the header's
            // FechaPago.
            return await (from o in dbContext.OtrosIngresos
                          join h in dbContext.Encabezados on new { Cia = o.CiaCodigo, o.Id, o.TipoSecuencia } equals new { Cia = h.CiaCodigo, h.Id, h.TipoSecuencia }
                          where o.CiaCodigo == SharedData.CiaCodigo
                                && (empleados.Count == 0 || empleados.Contains(o.EmpCod))
                                && (nominas.Count == 0 || nominas.Contains(o.Id))
                                && (tipos.Count == 0 || tipos.Contains(o.TipoId))
                                && (desde == null || h.FechaPago >= desde) && (hasta == null || h.FechaPago <= hasta)
                          orderby h.FechaPago
                          select new OtherIncomeQueryResult
                          {
                              // Notas is not part of this projection, so it stays null here, and
                              // GetFilter writes it as an empty string.
                              FechaIngreso = h.FechaPago,
                              Monto = o.Tipo.TipoMonto,
                              TipoSecuencia = o.TipoSecuencia,
                              RecurrenciaId = o.Tipo.TipoRecurrente,
                              TipoIngresoNombre = o.Tipo.TipoNombre,
                              NominaDescripcion = h.IdNavigation.TipoDescripcion
                          }).ToListAsync();
        }

        /// <summary>
        /// Any RecurrenciaId above zero is shown as "Sí". For example, 0 gives "No" and 2 gives
        /// "Sí". Names are trimmed for display.
        /// </summary>
        private OtherIncomeRowViewModel MapToRow(OtherIncomeQueryResult item) => new()
        {
            FechaIngreso = item.FechaIngreso,
            TipoIngresoNombre = item.TipoIngresoNombre.Trim(),
            Monto = item.Monto,
            NominaDescripcion = item.NominaDescripcion.Trim(),
            TipoSecuencia = item.TipoSecuencia,
            IsRecurrent = item.RecurrenciaId > 0 ? "Sí" : "No",
            Notas = item.Notas
        };

        /// <summary>
        /// Returns null when nothing is loaded. Otherwise each row repeats the report-level columns
        /// (title, date range, filter descriptions), so the report can read them from any row.
        /// </summary>
        public DataTable GetFilter()
        {
            if (this.ListOtrosIngresos.Count <= 0) return null;

            var dataTable = new DataTable();
            dataTable.Columns.Add("EmpCod", typeof(string));
            dataTable.Columns.Add("EmpNom", typeof(string));
            dataTable.Columns.Add("Fecha", typeof(string));
            dataTable.Columns.Add("TipoIngreso", typeof(string));
            dataTable.Columns.Add("Monto", typeof(decimal));
            dataTable.Columns.Add("Nomina", typeof(string));
            dataTable.Columns.Add("Secuencia", typeof(string));
            dataTable.Columns.Add("Recurrente", typeof(string));
            dataTable.Columns.Add("Notas", typeof(string));
            dataTable.Columns.Add("FechaDesde", typeof(string));
            dataTable.Columns.Add("FechaHasta", typeof(string));
            dataTable.Columns.Add("FiltroNomina", typeof(string));
            dataTable.Columns.Add("FiltroIngreso", typeof(string));
            dataTable.Columns.Add("Titulo", typeof(string));

            var empleadosSeleccionados = this.appliedCriteria.Codes("Empleado");
            var (fechaDesde, fechaHasta) = this.appliedCriteria.Range("Fecha");
            var nominasSeleccionadas = this.appliedCriteria.Codes("TipoNomina");
            var tiposIngresoSeleccionados = this.appliedCriteria.Codes("TipoIngreso");

            const string titulo = "OTROS INGRESOS POR EMPLEADO";
            // Dates use dd/MM/yyyy, and an open end of the range becomes an empty string.
            var fechaDesdeTexto = fechaDesde?.ToString("dd/MM/yyyy") ?? string.Empty;
            var fechaHastaTexto = fechaHasta?.ToString("dd/MM/yyyy") ?? string.Empty;
            var filtroNomina = DescribeSelection(nominasSeleccionadas, this.tipoNomina.Items, "Todas");
            var filtroIngreso = DescribeSelection(tiposIngresoSeleccionados, this.tipoIngreso.Items, "Todos");
            // EmpCod is filled only when exactly one employee was chosen. EmpNom is empty for no
            // choice and "Varios" for several.
            var empCod = empleadosSeleccionados.Count == 1 ? empleadosSeleccionados[0] : string.Empty;
            var empNom = DescribeSelection(empleadosSeleccionados, this.empleado.Items, string.Empty);

            foreach (var item in this.ListOtrosIngresos)
            {
                var row = dataTable.NewRow();
                row["EmpCod"] = empCod;
                row["EmpNom"] = empNom;
                row["Fecha"] = item.FechaIngreso?.ToString("dd/MM/yyyy") ?? string.Empty;
                row["TipoIngreso"] = item.TipoIngresoNombre ?? string.Empty;
                row["Monto"] = item.Monto;
                row["Nomina"] = item.NominaDescripcion ?? string.Empty;
                row["Secuencia"] = item.TipoSecuencia.ToString();
                row["Recurrente"] = item.IsRecurrent ?? string.Empty;
                row["Notas"] = item.Notas?.Trim() ?? string.Empty;
                row["FechaDesde"] = fechaDesdeTexto;
                row["FechaHasta"] = fechaHastaTexto;
                row["FiltroNomina"] = filtroNomina;
                row["FiltroIngreso"] = filtroIngreso;
                row["Titulo"] = titulo;
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        /// <summary>
        /// No codes gives whenEmpty, more than one gives "Varios", and exactly one gives its
        /// trimmed description. For example, ["4"] with an item whose codigo is "4" and descripcion
        /// " Mensual " gives "Mensual". A code with no matching item also falls back to whenEmpty.
        /// </summary>
        private static string DescribeSelection(IReadOnlyList<string> codes, List<dataCheckGrid> items, string whenEmpty)
        {
            if (codes.Count == 0) return whenEmpty;
            if (codes.Count > 1) return "Varios";

            var match = items.FirstOrDefault(i => i.codigo == codes[0]);
            return match?.descripcion?.Trim() ?? whenEmpty;
        }

        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Shape of the joined query, projected before the display trimming in MapToRow.
    /// </summary>
    public class OtherIncomeQueryResult
    {
        public DateOnly? FechaIngreso { get; set; }
        public decimal Monto { get; set; }
        public int TipoSecuencia { get; set; }
        public int RecurrenciaId { get; set; }
        public string Notas { get; set; }
        public string TipoIngresoNombre { get; set; }
        public string NominaDescripcion { get; set; }
    }

    /// <summary>
    /// One displayed row, with recurrence already turned into "Sí" or "No" text.
    /// </summary>
    public class OtherIncomeRowViewModel
    {
        public DateOnly? FechaIngreso { get; set; }
        public string TipoIngresoNombre { get; set; }
        public decimal Monto { get; set; }
        public string NominaDescripcion { get; set; }
        public int TipoSecuencia { get; set; }
        public string IsRecurrent { get; set; }
        public string Notas { get; set; }
    }
}
