/*
 * Backs the other-discounts report screen. The constructor gives the date range a default,
 * registers four filter fields and hooks the panel's search event to LoadData. LoadFiltros fills
 * the fields' choice lists from the database. LoadData runs a query that joins discounts to
 * payroll headers, maps the results into ListOtrosDescuentos and remembers the criteria it used.
 * GetFilter then turns that list, plus a description of the remembered criteria, into a DataTable.
 * For its header text to name the selected items, it needs both LoadData and LoadFiltros to have
 * run first.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;

// Pantalla de Reporte de Otros Descuentos: filtros (empleado, rango de fechas, tipo de nomina,
// tipo de descuento) y grilla de resultados (fecha del descuento, tipo, monto, nomina, notas).
public partial class OtherDiscountReportPageViewModel : ObservableObject
{
    /// <summary>
    /// Raised by OpenNotification after a failed search, with the error text left in
    /// Result.Message.
    /// </summary>
    public event EventHandler<EventArgs> Notification;

    [ObservableProperty]
    private List<OtherDiscountRowViewModel> listOtrosDescuentos = new List<OtherDiscountRowViewModel>();

    [ObservableProperty]
    private bool showProgressBar = false;

    public Result Result { get; set; } = new Result();

    public FilterPanelViewModel Filters { get; } = new FilterPanelViewModel();

    private readonly MultiChoiceFilterField empleado = new MultiChoiceFilterField("Empleado", "Empleado", true) { ShowPhotos = true };
    private readonly DateRangeFilterField fecha = new DateRangeFilterField("Fecha", "Fecha", true);
    private readonly MultiChoiceFilterField tipoNomina = new MultiChoiceFilterField("TipoNomina", "Tipo Nómina", true);
    private readonly MultiChoiceFilterField tipoDescuento = new MultiChoiceFilterField("TipoDescuento", "Tipo Descuento", true);

    /// <summary>
    /// Holds the criteria of the last LoadData call, not the panel's current state, so GetFilter
    /// describes the filters behind the listed rows. It starts empty.
    /// </summary>
    private FilterCriteria appliedCriteria = new FilterCriteria(Array.Empty<FilterCriterion>());

    public OtherDiscountReportPageViewModel()
    {
        // The default range runs from one month back to today. AddMonths clamps to the shorter
        // month, so a run on the 31st after a 30-day month starts on the 30th.
        fecha.DefaultFrom = DateOnly.FromDateTime(DateTime.Now.AddMonths(-1));
        fecha.DefaultTo = DateOnly.FromDateTime(DateTime.Now);
        fecha.Reset();

        Filters.Register(empleado, fecha, tipoNomina, tipoDescuento);
        // Exceptions from LoadData are caught here and reported through Result and the
        // Notification event rather than escaping the handler.
        Filters.SearchRequested += async (_, criteria) =>
        {
            try
            {
                await LoadData(criteria);
            }
            catch (Exception ex)
            {
                Result.Message = ex.Message;
                OpenNotification();
            }
        };
        Filters.IsOpen = true;   // pantalla solo con filtros: arranca abierto para que se vea de inmediato
    }

    // Carga las listas que alimentan los filtros.
    public async Task LoadFiltros()
    {
        // The three lists load one after another, each through its own context.
        empleado.Items = await LoadEmpleados();
        tipoNomina.Items = await LoadTiposNomina();
        tipoDescuento.Items = await LoadTiposDescuento();
    }

    private static async Task<List<dataCheckGrid>> LoadEmpleados()
    {
        using var dbContext = new JaltanixContext();
        var result = new List<dataCheckGrid>();

        // Only employees of the current company are offered, and unlike the other two lists this
        // one is not sorted. The photo is carried for the field's ShowPhotos display.
        var query = dbContext.NomEmpleados.Where(emp => emp.CiaCodigo == SharedData.CiaCodigo);

        foreach (var item in query)
        {
            result.Add(new dataCheckGrid
            {
                codigo = item.EmpCod,
                descripcion = item.EmpNom.Trim(),
                check = false,
                foto = item.EmpImagen
            });
        }

        return result;
    }

    private static async Task<List<dataCheckGrid>> LoadTiposNomina()
    {
        using var dbContext = new JaltanixContext();
        var result = new List<dataCheckGrid>();

        var query = await dbContext.TiposNominas
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .OrderBy(x => x.TipoDescripcion)
            .ToListAsync();

        foreach (var item in query)
        {
            result.Add(new dataCheckGrid
            {
                codigo = item.Id.ToString(),
                descripcion = item.TipoDescripcion.Trim(),
                check = false
            });
        }

        return result;
    }

    private static async Task<List<dataCheckGrid>> LoadTiposDescuento()
    {
        using var dbContext = new JaltanixContext();
        var result = new List<dataCheckGrid>();

        var query = await dbContext.TiposDescuentos
            .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .OrderBy(x => x.TipoNombre)
            .ToListAsync();

        foreach (var item in query)
        {
            result.Add(new dataCheckGrid
            {
                codigo = item.IdTipo.ToString(),
                descripcion = item.TipoNombre.Trim(),
                check = false
            });
        }

        return result;
    }

    // Sin criterio explícito usa los filtros actuales del panel.
    public Task LoadData() => LoadData(Filters.BuildCriteria());

    public async Task LoadData(FilterCriteria criteria)
    {
        // Result is replaced before querying so a message from an earlier failure does not linger.
        Result = new Result();
        // The criteria are stored before the query. If the query throws, appliedCriteria already
        // refers to the new search while ListOtrosDescuentos keeps its previous rows.
        appliedCriteria = criteria;
        ShowProgressBar = true;

        try
        {
            var registros = await QueryOtherDiscounts(criteria);
            ListOtrosDescuentos = [.. registros.Select(MapToRow)];
        }
        finally
        {
            // The finally clears the progress bar even when the query throws. The exception still
            // reaches the caller.
            ShowProgressBar = false;
        }
    }

    // One row per other discount of the company's payrolls, dated by the payroll's pay date; the
    // amount is the discount type's.
    private static async Task<List<OtherDiscountQueryResult>> QueryOtherDiscounts(FilterCriteria criteria)
    {
        using var dbContext = new JaltanixContext();
        // Each bound may be null, and a null bound leaves that side of the range open, as the
        // where clause tests below show.
        var (desde, hasta) = criteria.Range("Fecha");
        // An empty code list means no filtering on that field, through the Count == 0 tests in the
        // where clause.
        var empleados = criteria.Codes("Empleado");
        var nominas = criteria.Codes("TipoNomina").Select(int.Parse).ToList();
        var tipos = criteria.Codes("TipoDescuento").Select(int.Parse).ToList();

        // The join matches company, Id and TipoSecuencia. Both anonymous keys need identical
        // member names, hence Cia on each side. Rows come out sorted by pay date ascending.
        return await (from o in dbContext.OtrosDescuentos
                      join h in dbContext.Encabezados on new { Cia = o.CiaCodigo, o.Id, o.TipoSecuencia } equals new { Cia = h.CiaCodigo, h.Id, h.TipoSecuencia }
                      where o.CiaCodigo == SharedData.CiaCodigo
                            && (empleados.Count == 0 || empleados.Contains(o.EmpCod))
                            && (nominas.Count == 0 || nominas.Contains(o.Id))
                            && (tipos.Count == 0 || tipos.Contains(o.TipoId))
                            && (desde == null || h.FechaPago >= desde) && (hasta == null || h.FechaPago <= hasta)
                      orderby h.FechaPago
                      select new OtherDiscountQueryResult
                      {
                          FechaDescuento = h.FechaPago,
                          Monto = o.Tipo.TipoMonto,
                          TipoSecuencia = o.TipoSecuencia,
                          RecurrenciaId = o.Tipo.TipoRecurrente,
                          TipoDescuentoNombre = o.Tipo.TipoNombre,
                          NominaDescripcion = h.IdNavigation.TipoDescripcion
                      }).ToListAsync();
    }

    /// <summary>
    /// Trims the names and turns RecurrenciaId into "Sí" when it is above zero, otherwise "No". For
    /// example, 0 gives "No" and 2 gives "Sí".
    /// </summary>
    private OtherDiscountRowViewModel MapToRow(OtherDiscountQueryResult item) => new()
    {
        FechaDescuento = item.FechaDescuento,
        TipoDescuentoNombre = item.TipoDescuentoNombre.Trim(),
        Monto = item.Monto,
        NominaDescripcion = item.NominaDescripcion.Trim(),
        TipoSecuencia = item.TipoSecuencia,
        IsRecurrent = item.RecurrenciaId > 0 ? "Sí" : "No",
        Notas = item.Notas
    };

    public DataTable GetFilter()
    {
        // Returns null, not an empty table, when there are no rows.
        if (ListOtrosDescuentos.Count <= 0)
        {
            return null;
        }

        // Every row repeats the header values (dates, filter descriptions, title) next to its own
        // discount data.
        DataTable result = new DataTable();
        result.Columns.Add("EmpCod", typeof(string));
        result.Columns.Add("EmpNom", typeof(string));
        result.Columns.Add("Fecha", typeof(string));
        result.Columns.Add("TipoDescuento", typeof(string));
        result.Columns.Add("Monto", typeof(decimal));
        result.Columns.Add("Nomina", typeof(string));
        result.Columns.Add("Secuencia", typeof(string));
        result.Columns.Add("Recurrente", typeof(string));
        result.Columns.Add("Notas", typeof(string));
        result.Columns.Add("FechaDesde", typeof(string));
        result.Columns.Add("FechaHasta", typeof(string));
        result.Columns.Add("FiltroNomina", typeof(string));
        result.Columns.Add("FiltroDescuento", typeof(string));
        result.Columns.Add("Titulo", typeof(string));

        var (desde, hasta) = appliedCriteria.Range("Fecha");
        var codigosEmpleados = appliedCriteria.Codes("Empleado");

        var titulo = "OTROS DESCUENTOS POR EMPLEADO";
        // Dates are written day first as dd/MM/yyyy, and an open bound prints as an empty string.
        var fechaDesde = desde?.ToString("dd/MM/yyyy") ?? string.Empty;
        var fechaHasta = hasta?.ToString("dd/MM/yyyy") ?? string.Empty;
        var filtroNomina = DescribeSelection(appliedCriteria.Codes("TipoNomina"), tipoNomina.Items, whenEmpty: "Todas");
        var filtroDescuento = DescribeSelection(appliedCriteria.Codes("TipoDescuento"), tipoDescuento.Items, whenEmpty: "Todos");
        // "EmpCod" del encabezado: un solo código si se filtró un único empleado; si no, vacío.
        var empCod = codigosEmpleados.Count == 1 ? codigosEmpleados[0] : string.Empty;
        // Gives the selected employee's trimmed name for one code, "Varios" for several, and empty
        // for none.
        var empNom = DescribeSelection(codigosEmpleados, empleado.Items, whenEmpty: string.Empty);

        foreach (var item in ListOtrosDescuentos)
        {
            DataRow row = result.NewRow();
            row["EmpCod"] = empCod;
            row["EmpNom"] = empNom;
            row["Fecha"] = item.FechaDescuento?.ToString("dd/MM/yyyy") ?? string.Empty;
            row["TipoDescuento"] = item.TipoDescuentoNombre ?? string.Empty;
            row["Monto"] = item.Monto;
            row["Nomina"] = item.NominaDescripcion ?? string.Empty;
            row["Secuencia"] = item.TipoSecuencia.ToString();
            row["Recurrente"] = item.IsRecurrent ?? string.Empty;
            row["Notas"] = item.Notas?.Trim() ?? string.Empty;
            row["FechaDesde"] = fechaDesde;
            row["FechaHasta"] = fechaHasta;
            row["FiltroNomina"] = filtroNomina;
            row["FiltroDescuento"] = filtroDescuento;
            row["Titulo"] = titulo;
            result.Rows.Add(row);
        }

        return result;
    }

    /// <summary>
    /// Picks a label for one filter. No codes give whenEmpty and two or more give "Varios". A
    /// single code gives the matching item's trimmed description, or whenEmpty if the code is not
    /// among the items, as happens before LoadFiltros has filled them.
    /// </summary>
    private static string DescribeSelection(IReadOnlyList<string> codes, List<dataCheckGrid> items, string whenEmpty) =>
        codes.Count == 0 ? whenEmpty :
        codes.Count > 1 ? "Varios" :
        items.FirstOrDefault(i => i.codigo == codes[0])?.descripcion?.Trim() ?? whenEmpty;

    protected void OpenNotification()
    {
        Notification?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// One joined discount and header record as projected by QueryOtherDiscounts, before trimming and
/// the recurrence label are applied.
/// </summary>
public class OtherDiscountQueryResult
{
    public DateOnly? FechaDescuento { get; set; }
    public decimal Monto { get; set; }
    public int TipoSecuencia { get; set; }
    /// <summary>
    /// Copies the type's TipoRecurrente. MapToRow treats any value above zero as recurrent.
    /// </summary>
    public int RecurrenciaId { get; set; }
    public string Notas { get; set; }
    public string TipoDescuentoNombre { get; set; }
    public string NominaDescripcion { get; set; }
}

/// <summary>
/// One grid row. IsRecurrent holds the display text "Sí" or "No" rather than a bool.
/// </summary>
public class OtherDiscountRowViewModel
{
    public DateOnly? FechaDescuento { get; set; }
    public string TipoDescuentoNombre { get; set; }
    public decimal Monto { get; set; }
    public string NominaDescripcion { get; set; }
    public int TipoSecuencia { get; set; }
    public string IsRecurrent { get; set; }
    public string Notas { get; set; }
}
