/*
 * Builds bank payroll-payment files for the current company. Loader methods fill the bank,
 * bank-file configuration, cost-centre and payroll-type lists, and the selected bank, payroll type
 * and header drive the file. Process checks the three selections, then GetFormat reloads the bank
 * configurations, queries the payroll detail rows and formats them according to the configured
 * layout id. On success the result is stored in finalFile and OpenDialog is raised. Every failure
 * instead puts a message in Result and raises Notification.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.Utilities;
using AutoMapper;
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;
using JaltaNix.Utilities.ListModule;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

public partial class ElectronicPayrollFormPageViewModel : ObservableObject
{
	#region constantes
	/// <summary>
	/// Layout ids, compared in GetFormat's switch with the selected bank configuration's trimmed
	/// IdLayout.
	/// </summary>
	private const string BANCOPOPULARV1 = "1";
	private const string SANTACRUZV1 = "6";
	private const string BANRESERVASV1 = "8";
	private const string BHDV2 = "10";
	private const string MOMONBUENO = "12";
	#endregion
	/// <summary>
	/// Raised by Process after Result.Message is set, so a handler can read the message from
	/// Result.
	/// </summary>
	public event EventHandler<EventArgs>? Notification;
	public event EventHandler<EventArgs>? OpenDialog;

    /// <summary>
    /// Replaced with a new instance on every Process call, so messages never carry over between
    /// runs.
    /// </summary>
    [ObservableProperty]
	public Result? result;

    [ObservableProperty]
	public bool isEnabled;

	[ObservableProperty]
	private List<CxcBancoViewModel> bancoViewList = new();

	/// <summary>
	/// Rows start unchecked. GetFormat uses the codes of the checked rows to restrict detail rows
	/// by Numcen, and no checked rows means no restriction.
	/// </summary>
	[ObservableProperty]
	private List<dataCheckGrid> centros = new();
	/// <summary>
	/// Set by each layout branch of GetFormat to the sum of the net amounts written, except the
	/// MOMONBUENO branch, which leaves it unchanged.
	/// </summary>
	[ObservableProperty]
	private decimal totalNomina;

	/// <summary>
	/// Changing the payroll type also raises change notifications for the two properties computed
	/// from it.
	/// </summary>
	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(SelectedSequenceId))]
	[NotifyPropertyChangedFor(nameof(TipoFrecuencia))]
	private TiposNominaViewModel? selectedTipoNomina;

	[ObservableProperty]
	private List<TiposNominaViewModel> tipoNominaViewList = new();

	/// <summary>
	/// Is -1 when either the payroll type or the header is unset; otherwise it is the header's
	/// TipoSecuencia, which GetFormat uses to pick detail rows.
	/// </summary>
	public int SelectedSequenceId => 
		SelectedTipoNomina == null ? -1 
		: SelectedEncabezado == null ? -1 
		: SelectedEncabezado.TipoSecuencia;

	[ObservableProperty]
	private EncabezadoViewModel? selectedEncabezado;


	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(CuentaBancaria))]
	private List<NomConfarchbancoViewModel> confArchBancoViewList = new();

	/// <summary>
	/// Both the configuration list and the selected bank notify CuentaBancaria, because it is
	/// computed from both.
	/// </summary>
	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(CuentaBancaria))]
	private CxcBancoViewModel? selectedBanco;

	/// <summary>
	/// Gives an empty string when no bank is selected, and null when the selected bank has no
	/// configuration with a matching BancCodigo.
	/// </summary>
	public string? CuentaBancaria => SelectedBanco != null ? 
		 ConfArchBancoViewList?.FirstOrDefault(x => x.BancCodigo == SelectedBanco?.BancCodigo)?.CuentaBancaria : string.Empty;

	/// <summary>
	/// Falls back to -1 when there is no payroll type, and -1 is not a key, so the result is null.
	/// A TipoFrecuencia of 2 gives "Quincenal".
	/// </summary>
	public string? TipoFrecuencia => frecuencias.TryGetValue(SelectedTipoNomina?.TipoFrecuencia ?? - 1, out var frecuencia) ? frecuencia : null;

	private readonly Dictionary<int?, string> frecuencias = new Dictionary<int?, string>
	{
		{ 1, "Semanal" },
		{ 2, "Quincenal" },
		{ 3, "Mensual" },
		{ 4, "Abierta" }
	};

	/// <summary>
	/// Loads the current company's payroll types with Id above 0, comparing trimmed company codes.
	/// Each type includes only its five headers with the latest FechaPago, and the context is
	/// disposed even when the query throws.
	/// </summary>
	public async Task FillPayrollViewList()
	{
		JaltanixContext dbContext = new();
		try
		{
			IMapper mapper = new Mapper(AutoMapperConfig.CreateMap());
			TipoNominaViewList =  mapper.Map<List<TiposNomina>, List<TiposNominaViewModel>>(
				await dbContext.TiposNominas.Where(x => x.Id > 0 && x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
					.Include(x => x.Encabezados.OrderByDescending(x => x.FechaPago).Take(5))
					.ToListAsync()
			);
		}
		finally
		{
			dbContext.Dispose();
		}
	}

	private async void FillBankViewList()
	{
		BancoViewList?.Clear();
		JaltanixContext dbContext = new();
		// The inner join on company and bank code keeps only banks that have a bank-file
		// configuration.
		List<CxcBanco> cxcBancos = dbContext.CxcBancos.Join(dbContext.NomConfarchbancos, 
			banco => new { banco.CiaCodigo, banco.BancCodigo },
			confarc => new { confarc.CiaCodigo, confarc.BancCodigo }, (banco, confarc) => new { banco, confarc }).Where(x => x.banco.CiaCodigo == SharedData.CiaCodigo).Select(x => x.banco).ToList();
		List<NomConfarchbanco> configs = await dbContext.NomConfarchbancos.ToListAsync();

		foreach (CxcBanco banco in cxcBancos)
		{
			BancoViewList.Add(new CxcBancoViewModel()
			{
				CiaCodigo = banco.CiaCodigo,
				BancCodigo = banco.BancCodigo,
				BancNombre = banco.BancNombre,
				Usuario = banco.Usuario,
				UsuaFecha = banco.UsuaFecha,
				BancComision = banco.BancComision,
				IdBanco = banco.IdBanco,
				BancDigito = banco.BancDigito,
			});	
		}

		// Adding to the existing list raises no notification, so a new list is assigned to make
		// the generated setter notify. The first bank is then selected by default.
		BancoViewList = BancoViewList.ToList();
		SelectedBanco = BancoViewList?.FirstOrDefault();
	}
	
	/// <summary>
	/// Rebuilds the configuration view models for the current company and maps the related bank
	/// into CxcBanco.
	/// </summary>
	private void FillConfBankFileViewList()
	{
		ConfArchBancoViewList?.Clear();
		var mapper = new Mapper(AutoMapperConfig.CreateMap());
		List<NomConfarchbancoViewModel> nomConfarchbancoViewModels = new();
		JaltanixContext dbContext = new();
		List<NomConfarchbanco> nomConfarchbancos = dbContext.NomConfarchbancos.Where(config => config.CiaCodigo == SharedData.CiaCodigo).ToList();
	
		foreach (NomConfarchbanco nomConfarchbanco in nomConfarchbancos)
		{
			nomConfarchbancoViewModels.Add(new NomConfarchbancoViewModel()
			{
				BancCodigo = nomConfarchbanco.BancCodigo,
				CiaCodigo = nomConfarchbanco.CiaCodigo,
				CodBancodestino = nomConfarchbanco.CodBancodestino,
				Correo = nomConfarchbanco.Correo,
				IdCiaBanco = nomConfarchbanco.IdCiaBanco,
				SecEnvio = nomConfarchbanco.SecEnvio,
				CuentaBancaria = nomConfarchbanco.CuentaBancaria,
				Metodo = nomConfarchbanco.Metodo,
				IdLayout = nomConfarchbanco.IdLayout,
				CiaCodigoNavigation = nomConfarchbanco.CiaCodigoNavigation,
				CxcBanco = mapper.Map<CxcBancoViewModel>(nomConfarchbanco.CxcBanco)
			});	
		}

		// Assigning a new list raises notifications for ConfArchBancoViewList and CuentaBancaria.
		ConfArchBancoViewList = nomConfarchbancoViewModels.ToList();
	}

	/// <summary>
	/// Loads the cost centres of the current company whose Estacen equals 65, sorted by code.
	/// </summary>
	private void LoadCentros()
	{
		using (JaltanixContext dbContext = new())
		{
			Centros = dbContext.Cntrecens.Where(centro => 
			SharedData.CiaCodigo == centro.CiaCodigo && centro.Estacen == 65
			).Select(centro => new dataCheckGrid
			{
				check = false,
				codigo = centro.Numecen, 
				descripcion = centro.Desccen,
			}).OrderBy(x => x.codigo).ToList();
		}
	}

	/// <summary>
	/// Returns a failed template when the bank has no configuration, and null when its layout id
	/// matches no case. Otherwise it returns the formatted file, marked failed when no detail row
	/// remains. It relies on Process having already checked the bank, payroll type and header for
	/// null.
	/// </summary>
	private async Task<FileTemplate?> GetFormat()
	{
		FillConfBankFileViewList();
		JaltanixContext dbContext = new();
		NomConfarchbancoViewModel? confarchbanco = ConfArchBancoViewList.FirstOrDefault(x => x.BancCodigo == SelectedBanco!.BancCodigo);
		if(confarchbanco == null) return new FileTemplate { statusMsg = "El banco seleccionado no tiene una configuración", success = false };

		string idPlantilla = confarchbanco.IdLayout.ToString().Trim();
		string idCiaBanco = confarchbanco.IdCiaBanco.ToString().Trim();
		string bankAc = confarchbanco.CuentaBancaria.Trim();
		string correoEnvio = confarchbanco.Correo.Trim();
		string secEnvio = confarchbanco.SecEnvio.Trim();
		// Strips every non-digit, so "1-01-2" becomes "1012".
		string rnc = Regex.Replace(SharedData.RNC.Trim(), @"\D", "");
		string ciaCodigo = SharedData.CiaCodigo.ToString().Trim();
		string ciaName = SharedData.NombreCompany.ToString().Trim();
		int payrollType = SelectedTipoNomina.Id;
		int payrollSequence = SelectedSequenceId;
		string? fechaInicio = SelectedEncabezado.FechaInicio.ToString("dd-MM-yyyy") ?? default(DateTime).ToString("dd-MM-yyyy");
		string? fechaFinal = SelectedEncabezado.FechaFinal.ToString("dd-MM-yyyy") ?? default(DateTime).ToString("dd-MM-yyyy");
		DateOnly fechaPago = SelectedEncabezado.FechaPago;
		DateTime todayDate = DateTime.Now;
		// Layouts listed here also include employees with a blank account number; currently this
		// is only MOMONBUENO.
		string[] acceptEmptyAccounts = { MOMONBUENO };

		List<string> selectedCentros = Centros.Where(centro => centro.check).Select(centro => centro.codigo).ToList();
		
		// Selects detail rows for the configured company, the payroll type and sequence, and
		// employees whose bank is the configured bank. It also applies the optional cost-centre
		// filter and the account rule, and sorts by trimmed employee code.
		List<Detalle> detalle = await dbContext.Detalles.Where(d => 
		d.CiaCodigo == confarchbanco.CiaCodigo
		&& d.TipoNominaId == payrollType
		&& d.TipoNominaSecuencia == payrollSequence
		&& d.NomEmpleado.BancCodigo == confarchbanco.BancCodigo
		&& (selectedCentros.Count == 0 || selectedCentros.Contains(d.Numcen))
		&& (!String.IsNullOrWhiteSpace(d.NomEmpleado.EmpCuenban) || acceptEmptyAccounts.Contains(idPlantilla))
		).OrderBy(x => x.EmpCod.Trim()).ToListAsync();

		// Net pay is earnings minus deductions, with a null vehicle amount counted as 0. For
		// example, 1000 salary + 200 other income + 50 commission - 300 total deductions = 950.
		static decimal CalcularTotalAPagar(Detalle d) => 
			((d.EmpSue + d.OtrosIngresos + d.MontoVacaciones + (d.MontoVehiculo ?? 0)) + d.Comision) - (d.DescIsr + d.DescSfs + d.DescSegMedico + d.DescAfp + d.DescPrestamos + d.OtrosDescuentos);

		// Rows with zero or negative net pay are dropped before counting, so countDetalle reflects
		// only the rows that get written.
		detalle = detalle.Where(x => CalcularTotalAPagar(x) > 0).ToList();
		decimal montoTotal = 0; 
		int countDetalle = detalle.Count;
		FileTemplate file = new();
		#region recorrido de la nomina y formatear a su formato
		switch (idPlantilla)
		{
			case BANCOPOPULARV1:
				// Sequence number for each detail line, shown zero-padded to seven digits after
				// secEnvio: the first line gets 0000001.
				int lineCount = 1;
				foreach (var d in detalle)
				{
					// This layout looks the employee up by trimmed company and employee code. The
					// other layouts match on the trimmed company and the EmpCod as stored.
					d.NomEmpleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(x => x.CiaCodigo.Trim() == d.CiaCodigo.Trim() && x.EmpCod.Trim() == d.EmpCod.Trim());
					decimal totalAPagar = CalcularTotalAPagar(d);
					montoTotal += totalAPagar;

					// Amount in cents, truncated: 950.756 becomes 95075, padded below to
					// "0000000095075". The string has no separator, so the Split yields a single
					// element.
					var totalAPagarSeparado = ((int)(totalAPagar * 100)).ToString()?.Replace(",", "").Split(".");
					string[] cols = new string[]{
						$"N{rnc,-15}",
						$"{secEnvio}{lineCount++.ToString().PadLeft(7, '0')}{d.NomEmpleado.EmpCuenban?.Trim()}",
						$"1214{confarchbanco.CodBancodestino.Trim()}822{totalAPagarSeparado[0].PadLeft(13, '0')}CE{d.NomEmpleado.EmpCed?.Trim()?.Replace("-", "")}  ",
						d.EmpNom?.Trim()?.ToUpper() ?? "",
						"PAGO DE NOMINA DE " + fechaInicio + " AL " + fechaFinal
					};

					// The name is padded to 31 characters and cut to 30, so that field is always
					// exactly 30 wide. The final line gets no trailing CRLF.
					file.fileDetails += $"{cols[0]}{cols[1],-34}{cols[2],-45}{cols[3].PadRight(31)[..30]} {cols[4]}{(d == detalle.Last() ? "" : "\r\n")}";
				}
				var monTotalSeparado = ((long)(montoTotal * 100)).ToString()?.Replace(",", "").Split(".");
				// Header with the row count padded to seven digits and the cent total padded to
				// 13. The total uses a long, so the sum can exceed the int range used per row.
				file.fileHeader = $"H{rnc,-15}{ciaName,-35}{secEnvio}01{fechaPago:yyyyMMdd}{string.Empty.PadRight(28, '0')}{countDetalle.ToString().PadLeft(7, '0')}{monTotalSeparado[0].PadLeft(13, '0')}{string.Empty.PadLeft(15, '0')}{todayDate.ToString("yyyyMMdd") + todayDate.ToString("HHmm")}{correoEnvio}";
				// With company code "12" the name starts "PE00012", followed by "02", today's
				// month and day, secEnvio and "E".
				file.fileName = $"PE{ciaCodigo.PadLeft(5, '0')}02{DateTime.Today:MMdd}{secEnvio}E";
				file.fileContent = file.fileHeader + "\r\n" + file.fileDetails;

				if (countDetalle <= 0)
				{
					file.success = false;
					file.statusMsg = "No se encontró ningún registro para generar el archivo";
				}

				TotalNomina = montoTotal;
				return file;
			case SANTACRUZV1:
				// Payment date as ddMMyyyy with no separators, reused in the header and in every
				// detail line.
				string formatedDate = fechaPago.ToString("dd-MM-yyyy").Replace("-", "");
				foreach (var d in detalle)
				{
					d.NomEmpleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(x => x.CiaCodigo.Trim() == d.CiaCodigo.Trim() && x.EmpCod == d.EmpCod);
					decimal totalAPagar = CalcularTotalAPagar(d);
					// Fixed-width line: the account is left-padded to 14 zeros, the employee code
					// to 6, and the amount to 14 with any comma turned into a dot. Every line ends
					// with CRLF.
					file.fileDetails +=
						idCiaBanco.PadRight(6) 
						+ d.NomEmpleado.EmpCuenban?.Trim().PadLeft(14, '0')
						+ d.NomEmpleado.EmpCod?.PadLeft(6, '0') 
						+ totalAPagar.ToString().Replace(",", ".").PadLeft(14, '0')
						+ formatedDate 
						+ $"{("PAGO NOMINA NO." + payrollSequence.ToString()),-23}" 
						+ formatedDate + "\r\n";
					
					montoTotal += totalAPagar;
				}
				// This layout sets no fileName, so Process supplies its default name.
				file.fileHeader = 
					idCiaBanco.PadRight(6) + bankAc.PadLeft(14, '0')
					+ idCiaBanco.PadLeft(6, '0') + montoTotal.ToString().Replace(",", ".").PadLeft(14, '0')
					+ formatedDate
					+ $"{("PAGO NOMINA NO." + payrollSequence.ToString()),-23}" 
					+ formatedDate;

				file.fileContent = file.fileHeader + "\r\n" + file.fileDetails;

				if (countDetalle <= 0)
				{
					file.success = false;
					file.statusMsg = "No se encontró ningún registro para generar el archivo";
				}

				TotalNomina = montoTotal;
				return file;
			case BANRESERVASV1:
				foreach (var d in detalle)
				{
					d.NomEmpleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(x => x.CiaCodigo.Trim() == d.CiaCodigo.Trim() && x.EmpCod == d.EmpCod);
					decimal totalAPagar = CalcularTotalAPagar(d);
					// Comma-separated line: the company account, the employee account, the amount
					// with a dot decimal, and the payment date.
					file.fileDetails +=
						$"CC,DOP,{bankAc},"
						+ $"CA,DOP,{d.NomEmpleado.EmpCuenban?.Trim()},"
						+ $"{totalAPagar.ToString().Replace(',', '.')},"
						+ $"{fechaPago:ddMMyyyy}\r\n";
					montoTotal += totalAPagar;
				}
				// The name is the payroll type description followed by the sequence, right-aligned
				// in 10 characters.
				file.fileName = SelectedTipoNomina.TipoDescripcion + payrollSequence.ToString().PadLeft(10, ' ');
				file.fileContent = file.fileDetails ?? "";
				if (countDetalle <= 0)
				{
					file.success = false;
					file.statusMsg = "No se encontró ningún registro para generar el archivo";
				}
				TotalNomina = montoTotal;
				return file;
			case BHDV2:
				foreach (var d in detalle)
				{
					d.NomEmpleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(x => x.CiaCodigo.Trim() == d.CiaCodigo.Trim() && x.EmpCod == d.EmpCod);
					decimal totalAPagar = CalcularTotalAPagar(d);
					// Semicolon-separated line with account, name, employee code, amount and a
					// payment description.
					var cols = 
					$"{d.NomEmpleado.EmpCuenban.Trim()};" +
					$"{d.NomEmpleado.EmpNom?.Trim()};" +
					$"{d.NomEmpleado.EmpCod};" +
					$"{totalAPagar.ToString().Replace(",", ".")};" +
					$"PAGO DE NOMINA DE {fechaInicio} AL {fechaFinal}";
					file.fileDetails += cols + "\r\n";
					
					montoTotal += totalAPagar;
				}
				file.fileName = SelectedTipoNomina.TipoDescripcion + payrollSequence.ToString().PadLeft(10, ' ');
				file.fileContent = file.fileDetails ?? "";
				if (countDetalle <= 0)
				{
					file.success = false;
					file.statusMsg = "No se encontró ningún registro para generar el archivo";
				}
				TotalNomina = montoTotal;
				return file;
			case MOMONBUENO:
				foreach (var d in detalle)
				{
					d.NomEmpleado = await dbContext.NomEmpleados.FirstOrDefaultAsync(x => x.CiaCodigo.Trim() == d.CiaCodigo.Trim() && x.EmpCod == d.EmpCod);
					// Line with the company bank id right-aligned in two characters, the dash-free
					// identity number, an empty field and the amount.
					file.fileDetails += $"{idCiaBanco,2},{d.NomEmpleado.EmpCed?.Replace("-", "")},,{CalcularTotalAPagar(d).ToString().Replace(",", ".")} \r\n";
				}
				file.fileContent = file.fileDetails ?? "";
				if (countDetalle <= 0)
				{
					file.success = false;
					file.statusMsg = "No se encontró ningún registro para generar el archivo";
				}
				return file;
		}
		#endregion
		// Process reports a null result as a layout that is not in service.
		return null;
	}

	public async Task IncreaseShippingSequence()
	{

		JaltanixContext dbContext = new();
		try
		{
			IMapper mapper = new Mapper(AutoMapperConfig.CreateMap());
		}
		finally
		{
			dbContext.Dispose();
		}
	}

	/// <summary>
	/// Marks the selected header as paid by bank, maps it to an entity and saves it with Update.
	/// The header must not be null.
	/// </summary>
	public async Task ChangedStatePayroll()
	{
		JaltanixContext dbContext = new();
		try
		{
			var mapper = new Mapper(AutoMapperConfig.CreateMap());
			SelectedEncabezado.NominaPagadaBanco = true;
			dbContext.Encabezados.Update(mapper.Map<EncabezadoViewModel, Encabezado>(SelectedEncabezado));
			await dbContext.SaveChangesAsync();
		}
		finally
		{
			dbContext.Dispose();
		}
	}

	/// <summary>
	/// Validates in order bank, payroll type, header, and stops at the first one missing.
	/// </summary>
	[RelayCommand]
	private async Task Process()
	{
		Result = new Result();
		if (SelectedBanco == null)
		{
			Result.Message = "Seleccione un banco comercial";
			OpenNotification();
			return;
		}
		else if (SelectedTipoNomina == null)
		{
			Result.Message = "Seleccione un tipo de nómina válido";
			OpenNotification();
			return;
		}
		else if (SelectedEncabezado == null)
		{
			Result.Message = "Seleccione un tipo de secuencia válido";
			OpenNotification();
			return;
		}

		// finalFile keeps the failed or null result too, but OpenDialog is raised only after a
		// successful file.
		finalFile = await GetFormat();
		if (finalFile == null)
		{
			Result.Message = "La plantilla seleccionada no está en servicio";
			OpenNotification();
			return;
		}else if(!finalFile.success)
		{
			Result.Message = finalFile.statusMsg ?? "No se pudo generar el archivo";
			OpenNotification();
			return;
		}
		// Layouts that leave fileName blank get a name built from the type description and the
		// header Id.
		finalFile.fileName = !string.IsNullOrWhiteSpace(finalFile.fileName) ? finalFile.fileName : $"Archivo Electronico {SelectedTipoNomina.TipoDescripcion}-[{SelectedEncabezado.Id}]"; 
		OpenDialogBox();
	}

	/// <summary>
	/// success starts true and only the layout branches and the missing-configuration path set it
	/// false.
	/// </summary>
	public class FileTemplate
	{	
		public string fileName = string.Empty;
		public string fileHeader = string.Empty;
		public string fileDetails = string.Empty;
		public string fileContent = string.Empty;
		public bool success = true;
		public string statusMsg = "No se pudo generar el archivo";
	}
	/// <summary>
	/// Read by OpenDialog handlers to get the name and content to save.
	/// </summary>
	public FileTemplate? finalFile;

	/// <summary>
	/// Refreshes the centres, then the bank configurations, then the banks and the payroll types.
	/// </summary>
	public void Reload()
	{
		LoadCentros();
		FillConfBankFileViewList();
		FillBankViewList();
		FillPayrollViewList();
	}

	/// <summary>
	/// Raised with empty arguments; the data travels through Result and finalFile, not the event.
	/// </summary>
	protected void OpenNotification() => Notification?.Invoke(this, EventArgs.Empty);

	protected void OpenDialogBox() => OpenDialog?.Invoke(this, EventArgs.Empty);
}
