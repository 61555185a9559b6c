/*
 * Builds an employee's loan account statement. A filter panel supplies an employee, an optional
 * date range and an optional document, and LoadPrestamos loads the matching loans ordered by date,
 * along with each loan's payments. It flattens them into one list of display rows holding debit,
 * credit and balance text, then sums the totals back from those strings. The criteria of the last
 * load that ran are kept so FilterData can build a one-row report header. With no employee
 * selected, a message is put in Result and Notification is raised instead.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.IServices;
using JaltaNix.UI.BusinessLogic.Filtering;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

public partial class EmployeeAccountStatusPageViewModel : BaseViewModel
{
	public Result Result { get; set; } = new Result();

	/// <summary>
	/// Raised by OpenNotification right after Result is replaced, so handlers can read the message
	/// from Result.
	/// </summary>
	public event EventHandler<EventArgs>? Notification;
	private readonly AutoMapper.IMapper Mapper;

	[ObservableProperty]
	private bool isLoading;

	[ObservableProperty]
	ObservableCollection<NomPrestamoViewModel> prestamos = new();

	[ObservableProperty]
	ObservableCollection<TransaccionesPrestamoViewModel> transaccionesPrestamos = new();

	[ObservableProperty]
	TransaccionesPrestamoViewModel selectedTransaccionPrestamo = new TransaccionesPrestamoViewModel();

	[ObservableProperty]
	decimal totalDebitos;

	[ObservableProperty]
	decimal totalCreditos;

	[ObservableProperty]
	decimal balanceGeneral;

	public FilterPanelViewModel Filters { get; } = new();
	/// <summary>
	/// LoadPrestamos and FilterData read the criteria through these same names: "Empleado", "Fecha"
	/// and "Documento".
	/// </summary>
	private readonly EmployeeFilterField empleado = new("Empleado", "Empleado", pinned: true);
	private readonly DateRangeFilterField fecha = new("Fecha", "Fecha", pinned: true);
	private readonly TextFilterField documento = new("Documento", "Documento", pinned: true);

	/// <summary>
	/// Replaced only after the employee check passes, so FilterData describes the last load that
	/// actually ran.
	/// </summary>
	private FilterCriteria appliedCriteria = new FilterCriteria(Array.Empty<FilterCriterion>());

	public EmployeeAccountStatusPageViewModel()
	{
		Mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
		Filters.Register(empleado, fecha, documento);
		// The panel's search event and the command both end in the criteria overload below.
		Filters.SearchRequested += async (_, criteria) => await LoadPrestamos(criteria);
	}

	[RelayCommand]
	private async Task LoadPrestamos() =>
		await LoadPrestamos(Filters.BuildCriteria());

	public async Task LoadPrestamos(FilterCriteria criteria)
	{
		// Sin empleado seleccionado se avisa al usuario y no se carga nada.
		var empCodSeleccionado = criteria.Text("Empleado");
		if (string.IsNullOrWhiteSpace(empCodSeleccionado))
		{
			Result = new Result { Message = "Debe seleccionar un empleado" };
			OpenNotification();
			return;
		}

		IsLoading = true;
		appliedCriteria = criteria;

		// Contexto de scope de método: consulta dentro del using, toda
		// materializada (ToList/ToListAsync).
		using JaltanixContext context = new();

		// Clears the collections before the query, so rows from the previous search are dropped
		// even when nothing new matches.
		TransaccionesPrestamos.Clear();
		Prestamos.Clear();

		// Predicado con scope de servicio vía el lenguaje de filtros; el rango
		// de fechas va opcional (servidor: comparaciones nativas de DateOnly).
		var (desde, hasta) = criteria.Range("Fecha");
		var textoDocumento = criteria.Text("Documento");
		// A null range end leaves that side open. For example, with only desde set, the query
		// returns loans dated on or after it. An empty document text matches every document.
		var prestamosEnt = await PrestamoGenericService.GetListAsync(e =>
			e.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() &&
			e.EmpCod == empCodSeleccionado &&
			(string.IsNullOrWhiteSpace(textoDocumento) || e.PreDoc.Trim() == textoDocumento.Trim()) &&
			(desde == null || e.PreFecha >= desde) &&
			(hasta == null || e.PreFecha <= hasta),
			q => q.OrderBy(e => e.PreFecha));
		// Assigns a new collection built by the mapper, replacing the one that was just cleared.
		Prestamos = Mapper.Map<ObservableCollection<NomPrestamoViewModel>>(prestamosEnt);

		foreach (var prestamo in Prestamos)
		{
			// One payment query per loan on this method's context, matched by company code and
			// loan document and ordered by payment date.
			prestamo.PrestamosPagos = await context.PrestamosPagos
				.Where(p => p.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim() && p.PreDoc == prestamo.PreDoc)
				.OrderBy(p => p.PagoFecha)
				.ToListAsync();

			// The "P" row opens each loan block. It carries the loan amount as both its debit and
			// its starting balance.
			TransaccionesPrestamos.Add(new TransaccionesPrestamoViewModel
			{
				Tipo = "P",
				Fecha = prestamo.PreFecha?.ToString("dd-MM-yyyy"),
				Documento = prestamo.PreDoc,
				Referencia = prestamo.PreRefe,
				Debitos = prestamo.PreMonto.ToString("N2"),
				Balance = prestamo.PreMonto.ToString("N2"),
				Notas = prestamo.PreNota,
			});

			foreach (var prestamopago in prestamo.PrestamosPagos)
			{
				// Each "PP" row carries the payment as a credit and shows the payment's stored
				// balance rather than a recomputed one.
				TransaccionesPrestamos.Add(new TransaccionesPrestamoViewModel
				{
					Tipo = "PP",
					Fecha = prestamopago.PagoFecha.ToString("dd-MM-yyyy"),
					Documento = prestamopago.PagoCodigo,
					Referencia = prestamopago.PagoNota,
					Creditos = prestamopago.PagoMonto.ToString("N2"),
					Balance = prestamopago.PagoBalance.ToString("N2"),
					Notas = prestamopago.PagoNota,
				});
			}

			// The separator row has no Tipo, so the filter below leaves it out of the totals.
			TransaccionesPrestamos.Add(new TransaccionesPrestamoViewModel
			{
				Documento = "----------",
				Referencia = "----------",
			});
		}

		var movimientos = TransaccionesPrestamos.Where(t => !string.IsNullOrWhiteSpace(t.Tipo)).ToList();
		// The amounts were formatted with N2 in the current culture, so parsing in that culture
		// reads them back, and text that fails to parse counts as 0. For example, a loan of
		// 1,000.00 with payments of 250.00 and 300.00 gives debits 1000, credits 550 and an
		// overall balance of 450.
		TotalDebitos = movimientos.Sum(t => decimal.TryParse(t.Debitos, NumberStyles.Any, CultureInfo.CurrentCulture, out var d) ? d : 0);
		TotalCreditos = movimientos.Sum(t => decimal.TryParse(t.Creditos, NumberStyles.Any, CultureInfo.CurrentCulture, out var c) ? c : 0);
		BalanceGeneral = TotalDebitos - TotalCreditos;

		IsLoading = false;
	}

	public DataTable FilterData()
	{
		DataTable reportData = new DataTable();
		reportData.Columns.Add("Empleado", typeof(string));
		reportData.Columns.Add("Prestamo", typeof(string));
		reportData.Columns.Add("Desde", typeof(string));
		reportData.Columns.Add("Hasta", typeof(string));

		var (desde, hasta) = appliedCriteria.Range("Fecha");
		DataRow row = reportData.NewRow();
		row["Empleado"] = appliedCriteria.DetailOf("Empleado", "Todos...")?.ToUpper();
		row["Prestamo"] = appliedCriteria.DetailOf("Documento", "Todos...");
		// The dates are written as dd/MM/yyyy text, and a missing range end leaves its column
		// empty.
		row["Desde"] = desde?.ToString("dd/MM/yyyy") ?? string.Empty;
		row["Hasta"] = hasta?.ToString("dd/MM/yyyy") ?? string.Empty;

		reportData.Rows.Add(row);
		return reportData;
	}

	protected void OpenNotification() => Notification?.Invoke(this, EventArgs.Empty);
}
