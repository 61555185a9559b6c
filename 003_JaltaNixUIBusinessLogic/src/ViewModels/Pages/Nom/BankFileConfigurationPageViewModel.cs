/*
 * Loads a company's banks and their bank-file layout settings, and saves one setting per bank.
 * LoadData fills the layout template list, then the saved settings, then the banks, and keeps that
 * order. Setting the bank list also picks a bank, and the bank change hook then looks up that
 * bank's setting in the already loaded settings list. Save validates the selected setting, adds or
 * updates it by company and bank, reloads the list and selects the setting again. Each Save path
 * sets Result and then raises Notification.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
	public partial class BankFileConfigurationPageViewModel : ObservableObject
	{
		/// <summary>
		/// True only while LoadData runs. If a step throws, it stays true.
		/// </summary>
		[ObservableProperty] private bool showProgressBar = false;
		[ObservableProperty] public List<CxcBancoViewModel> cxcBancoList = new List<CxcBancoViewModel>();

		[ObservableProperty]
		[NotifyPropertyChangedFor(nameof(SelectedNomConfarchbancoIndex))]
		public CxcBancoViewModel selectedCxcBanco;

		[ObservableProperty] public List<NomConfarchbancoViewModel> nomConfarchbancoViewList = new List<NomConfarchbancoViewModel>();

		[ObservableProperty]
		[NotifyPropertyChangedFor(nameof(SelectedNomConfarchbancoIndex))]
		public NomConfarchbancoViewModel selectedNomConfarchbanco = new NomConfarchbancoViewModel();

		[ObservableProperty] public object layoutList;
		[ObservableProperty] public Result result;
		[ObservableProperty] public bool isEnabled;

		public event EventHandler<EventArgs> Notification;

		/// <summary>
		/// Each new bank selection swaps in the setting that belongs to that bank.
		/// </summary>
		partial void OnSelectedCxcBancoChanged(CxcBancoViewModel value)
		{
			UpdateSelectedNomConfarchbanco();
		}

		partial void OnNomConfarchbancoViewListChanged(List<NomConfarchbancoViewModel> value)
		{
			UpdateSelectedNomConfarchbanco();
		}

		/// <summary>
		/// Looks for a setting that matches both the current company and the selected bank. If none
		/// is found, it makes a new unsaved model already keyed to them. With no bank selected, it
		/// changes nothing.
		/// </summary>
		private void UpdateSelectedNomConfarchbanco()
		{
			if (SelectedCxcBanco != null)
			{
				SelectedNomConfarchbanco = NomConfarchbancoViewList?.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.BancCodigo == SelectedCxcBanco.BancCodigo) ?? new NomConfarchbancoViewModel()
				{
					CiaCodigo = SharedData.CiaCodigo,
					BancCodigo = SelectedCxcBanco.BancCodigo
				};
			}
		}

		/// <summary>
		/// Maps the 1-based IdLayout to a 0-based list index and back. For example, IdLayout 3
		/// gives index 2, and setting index 0 stores IdLayout 1. A missing IdLayout becomes 0, so
		/// the index is -1.
		/// </summary>
		public int SelectedNomConfarchbancoIndex
		{
			get
			{
				// A setting with no bank code shows no layout.
				if (SelectedNomConfarchbanco?.BancCodigo == null)
					return -1;
				return SelectedNomConfarchbanco.IdLayout.GetValueOrDefault() - 1;
			}
			set
			{
				if (SelectedNomConfarchbanco != null)
				{
					SelectedNomConfarchbanco.IdLayout = value + 1;
				}
			}
		}
		public async Task LoadData()
		{
			ShowProgressBar = true;
			// GetData must finish before GetCombo. GetCombo's bank selection looks up settings in
			// the list GetData fills.
			await GetObject();
			await GetData();
			await GetCombo();
			ShowProgressBar = false;
		}

		public async Task GetObject()
		{
			LayoutList = ListModuleMenu.GetBankTemplate();
		}
		public async Task GetCombo()
		{
			using var dbContext = new JaltanixContext();
			
				// Company codes are trimmed on both sides before comparing, so padded codes still
				// match.
				Mapper mapper = new Mapper(AutoMapperConfig.CreateMap());
				var query = await dbContext.CxcBancos
					.Where(CxcBanco => CxcBanco.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
					.ToListAsync();

				CxcBancoList = mapper.Map<List<CxcBanco>, List<CxcBancoViewModel>>(query);

				// Picks the first bank that has no saved setting yet. If every bank already has
				// one, nothing is selected.
				SelectedCxcBanco = CxcBancoList.Where(x => x.NomConfarchbancos.Count < 1).FirstOrDefault();
			
		}
		public async Task GetData()
		{
			using var dbContext = new JaltanixContext();
			
				Mapper mapper = new Mapper(AutoMapperConfig.CreateMap());
				var query = await dbContext.NomConfarchbancos
					.Where(NomConfarchbanco => NomConfarchbanco.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
					.Include(x => x.CxcBanco).ToListAsync();

				NomConfarchbancoViewList = mapper.Map<List<NomConfarchbancoViewModel>>(query);

			
		}
		
		[RelayCommand]
		private async Task Save()
		{
			// Each save starts from a new Result, so old success flags and messages do not carry
			// over.
			Result = new Result();
			using var dbContext = new JaltanixContext();
			
				Mapper mapper = new Mapper(AutoMapperConfig.CreateMap());

				var repository = new GenericService<NomConfarchbanco>(dbContext);

				if (SelectedCxcBanco == null)
				{
					Result.Message = "Seleccione un banco";
					OpenNotification();
					return;
				}
				// Forces the company and bank keys from the current context. This keeps the lookup
				// below in step with the row being saved.
				SelectedNomConfarchbanco.CiaCodigo = SharedData.CiaCodigo;
				SelectedNomConfarchbanco.BancCodigo = SelectedCxcBanco.BancCodigo;

				//Validaciones
				var validationResults = SelectedNomConfarchbanco.Validate(new ValidationContext(SelectedNomConfarchbanco)).ToList();
				// Only the first validation error is shown.
				if (validationResults.Count > 0)
				{
					Result.Message = validationResults[0].ErrorMessage;
					OpenNotification();
					return;
				}
				//Validaciones

				SelectedNomConfarchbanco.CiaCodigoNavigation = null;
				var NomConfarchbancoViewModel = mapper.Map<NomConfarchbanco>(SelectedNomConfarchbanco);

				// Company and bank form the key that decides between insert and update.
				var existing = await repository.GetFirstOrDefaultAsync(
										filter: x => x.BancCodigo == SelectedNomConfarchbanco.BancCodigo &&
										 x.CiaCodigo == SelectedNomConfarchbanco.CiaCodigo);

				if (existing == null)
				{
					var existingItemResult = await repository.AddAsync(NomConfarchbancoViewModel);
					if (existingItemResult == true)
					{
						Result.Success = true;
						Result.Message = "Registro guardado con éxito";
						// Reads the stored row back so Result.Data holds what the database now
						// has.
						Result.Data = await repository.GetFirstOrDefaultAsync(filter: x => x.BancCodigo == SelectedNomConfarchbanco.BancCodigo && x.CiaCodigo == SelectedNomConfarchbanco.CiaCodigo);
						// Reloads the settings, then selects the saved one again so the page shows
						// the stored record.
						await GetData();
						UpdateSelectedNomConfarchbanco();
					}
					else
						Result.Message = "Error inesperado al guardar el registro";
				}
				else
				{
					var existingItemResult = await repository.UpdateAsync(NomConfarchbancoViewModel, existing);
					if (existingItemResult == true)
					{
						Result.Success = true;
						Result.Message = "Registro actualizado con éxito";
						Result.Data = await repository.GetFirstOrDefaultAsync(filter: x => x.BancCodigo == SelectedNomConfarchbanco.BancCodigo && x.CiaCodigo == SelectedNomConfarchbanco.CiaCodigo);
						await GetData();
						UpdateSelectedNomConfarchbanco();
					}
					else
						Result.Message = "Error inesperado al actualizar el registro";
				}

				OpenNotification();
			
		}
		protected void OpenNotification()
		{
			// Listeners read Result to show the message and outcome.
			Notification?.Invoke(this, EventArgs.Empty);
		}
	}
}
