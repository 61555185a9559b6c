using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

public partial class TssConfigurationViewPageViewModel : ListPageViewModel<NomAfp, NomAfpViewModel>
{
	/// <summary>The company's TSS periods, as GetData lists them.</summary>
	protected override IQueryable<NomAfp> Query(JaltanixContext context, Filtering.FilterCriteria criteria) =>
		context.NomAfps.Where(x => x.CiaCodigo == SharedData.CiaCodigo).OrderBy(x => x.AfpCodigo);

	#region Propiedades y comandos

	#region Evento para mostrar un mensaje temporal
	/// <summary>
	/// Evento para mostrar un mensaje mediante una notification temporal
	/// </summary>
	public event EventHandler<EventArgs>? Notification;

	/// <summary>
	/// Evento para abrir el panel de notification
	/// </summary>
	public event EventHandler<EventArgs>? ButtonNotification;

	/// <summary>
	/// Evento para abrir el panel de auditoria
	/// </summary>
	public event EventHandler<EventArgs>? Audit;
	#endregion

	#region SEARCH
	/// <summary>
	/// #Methods - Implementación del método que ejecutará el comando
	/// </summary>
	[RelayCommand]
	public void SearchAction()
	{
		// A blank or whitespace search leaves the current view untouched. Clearing the results is
		// handled by VerificationSearch.
		AfpView = string.IsNullOrWhiteSpace(TextSearch) ? AfpView : BuscarCharge(TextSearch);
	}

	/// <summary>
	/// Verifica si lo escrito en el texto de búsqueda es nulo o vacío
	/// </summary>
	public void VerificationSearch()
	{
		// Once the search text is cleared, the view goes back to the page loaded by GetData.
		AfpView = string.IsNullOrWhiteSpace(TextSearch) ? AfpList : AfpView;
	}

	/// <summary>
	/// Realiza la busqueda entre todos los parámetros
	/// </summary>
	/// <param name="searchText"></param>
	/// <returns></returns>
	private List<NomAfpViewModel> BuscarCharge(string searchText)
	{
		var mapper = new Mapper(AutoMapperConfig.CreateMap());
		// The search covers every row of the current company, not only the loaded page, so results
		// can include entries from other pages.
		var listaCuentaConfiguraciones = new JaltaNix.Data.Data.JaltanixContext().NomAfps?.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToList();

		if(listaCuentaConfiguraciones != null)
		{
			// Matching runs in memory on each field's ToString() under the current culture, so a
			// rate like 2.87 matches the text as the user sees it displayed.
			listaCuentaConfiguraciones = listaCuentaConfiguraciones.Where(x => x.AfpCodigo.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.AfpDesde.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.AfpHasta.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.AfpEmple.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.AfpEmpre.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.AfpPatrono.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.SfsPatrono.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.SeguroSocial.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.SeguroSocialPatrono.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase) ||
			x.RiesgoLaboral.ToString().Contains(searchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
		};


		var table = mapper.Map<List<NomAfp>, List<NomAfpViewModel>>(listaCuentaConfiguraciones!);

		// When nothing matches, this returns null instead of an empty list, and the view receives
		// null.
		return (table != null) && table.Count > 0 ? table : null!;
	}

	#endregion

	/// <summary>
	/// SelectedAfp Property
	/// </summary>
	public NomAfpViewModel SelectedAfpS
	{
		get => SelectedAfp;
		set
		{
			// VerBool and the ButtonNotification event are set before SelectedAfp is assigned, so
			// event handlers still read the previous selection.
			VerBool = value != null;
			OpenButtonNotification();
			SelectedAfp = value;
		}
	}


	#endregion Propiedades y comandos

	#region Configuración

	/// <summary>
	/// CODIGO COMPANY PROPERTY
	/// </summary>
	[ObservableProperty]
	private string codigoCompany = SharedData.CiaCodigo.Trim();

	/// <summary>
	/// ProgressBar Property
	/// </summary>
	[ObservableProperty]
	private bool showProgressBar = false;

	[ObservableProperty]
	private bool verBool = false;

	/// <summary>
	/// List property.
	/// </summary>
	[ObservableProperty]
	private List<AuditoriumViewModel> auditoriumList = null!;

	/// <summary>
	/// getter y setter para la lista de configuraciones AFP mostrada.
	/// </summary>
	[ObservableProperty]
	private List<NomAfpViewModel> afpView = null!;

	/// <summary>
	/// getter y setter para la lista de configuraciones AFP cargada.
	/// </summary>
	[ObservableProperty]
	private List<NomAfpViewModel> afpList = null!;

	/// <summary>
	/// SelectedAfp Property
	/// </summary>
	[ObservableProperty]
	private NomAfpViewModel selectedAfp = null!;

	/// <summary>
	/// Result Property
	/// </summary>
	[ObservableProperty]
	private Result result = null!;

	/// <summary>
	/// SelectedRecord Property
	/// </summary>
	[ObservableProperty]
	public int selectedRecord = 100;

	/// <summary>
	/// CurrentPage Property
	/// </summary>
	[ObservableProperty]
	public int currentPage = 1;

	/// <summary>
	/// Cantidad total de datos Property
	/// </summary>
	[ObservableProperty]
	private int totalRecords;

	[ObservableProperty]
	private int numberPage;

	/// <summary>
	/// SearchText Property
	/// </summary>
	[ObservableProperty]
	private string textSearch = string.Empty;

	/// <summary>
	/// Command for the LoadData method
	/// </summary>
	[RelayCommand]
	public async Task LoadData()
	{
		ShowProgressBar = true;
		await GetData();
		// With 250 records at 100 per page, this gives 3 pages. With zero records it gives 0.
		NumberPage = (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
		ShowProgressBar = false;
	}
	/// <summary>
	/// En este método trae la información de la consulta a la BBDD
	/// </summary>
	/// <returns></returns>
	private async Task GetData()
	{
		using var dbContext = new JaltanixContext();
		var table = new List<NomAfpViewModel>();
		var mapper = new Mapper(AutoMapperConfig.CreateMap());
		// The total counts all of the company's rows, not just the current page, because the page
		// count is derived from it.
		TotalRecords = await dbContext.NomAfps.Where(x => x.CiaCodigo == SharedData.CiaCodigo).CountAsync();

		// Ordering by AfpCodigo keeps the pages stable. For example, page 3 with 100 per page
		// skips 200 rows and takes rows 201 to 300.
		var query = await dbContext.NomAfps.Where(tabla => tabla.CiaCodigo == SharedData.CiaCodigo).OrderBy(tabla => tabla.AfpCodigo).Skip((CurrentPage - 1) * SelectedRecord).Take(SelectedRecord).ToListAsync();

		AfpList = mapper.Map<List<NomAfp>, List<NomAfpViewModel>>(query);

		// The view and the loaded list are the same instance until a search replaces the view.
		AfpView = AfpList;
	}

	public int NumberOfPages
	{
		get
		{
			// This uses the same formula as NumberPage but reads the current values, so NextPage
			// is bounded even before LoadData has run.
			return (int)Math.Ceiling((double)TotalRecords / SelectedRecord);
		}
	}


	/// <summary>
	/// This method will be triggered when the first button is clicked.
	/// </summary>
	[RelayCommand]
	private async Task FirstPage()
	{
		CurrentPage = 1;
		await LoadData();
	}

	/// <summary>
	/// This method will be triggered when the previous button is clicked.
	/// </summary>
	[RelayCommand]
	private async Task PreviousPage()
	{
		if (CurrentPage > 1)
		{
			CurrentPage--;
			await LoadData();
		}
	}

	/// <summary>
	/// This method will be triggered when the next button is clicked.
	/// </summary>
	[RelayCommand]
	private async Task NextPage()
	{
		// This stops paging beyond the last page, which would load an empty list.
		if (CurrentPage < NumberOfPages)
		{
			CurrentPage++;
			await LoadData();
		}
	}

	/// <summary>
	/// This method will be triggered when the last button is clicked.
	/// </summary>
	[RelayCommand]
	private async Task LastPage()
	{
		// Math.Max keeps the page at 1 when there are no records. Otherwise the Skip in GetData
		// would be negative.
		CurrentPage = Math.Max(1, NumberOfPages);
		await LoadData();
	}

	[RelayCommand]
	public async Task Delete()
	{
		// A fresh Result is created on every call, so no message or success flag from an earlier
		// delete carries over.
		Result = new Result();
		var mapper = new Mapper(AutoMapperConfig.CreateMap());

		if (SelectedAfp is null)
			Result.Message = "No se ha seleccionado ningún registro";
		else
		{
			// The selected entry must pass its own validation before deletion. Only the first
			// error message is shown.
			var validationResults = SelectedAfp.Validate(new ValidationContext(SelectedAfp)).ToList();
			if (validationResults.Count > 0)
			{
				Result.Message = validationResults[0].ErrorMessage!;
				OpenNotification();
			}
			else
			{
				using JaltanixContext dbContext = new JaltanixContext();
				var repository = new GenericService<NomAfp>(dbContext);

				// The view model is mapped back to the entity because the repository works on
				// NomAfp.
				if (await repository.DeleteAsync(mapper.Map<NomAfp>(SelectedAfp)))
				{
					Result.Success = true;
					Result.Message = "Se ha eliminado con exito el registro";
					await LoadData();
				}
				else
					Result.Message = "Error inesperado al actualizar el registro";
			}
		}

		OpenNotification();
		await LoadData();
	}

	#region Evento

	/// <summary>
	/// Método para desencadenar el evento Event Notification
	/// </summary>
	protected void OpenNotification()
	{
		// Lanza el evento Notification.
		Notification?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Método para desencadenar el evento ButtonNotification
	/// </summary>
	protected void OpenButtonNotification()
	{
		// Lanza el evento ButtonNotification
		ButtonNotification?.Invoke(this, EventArgs.Empty);
	}

	#endregion Evento
	#endregion
}
