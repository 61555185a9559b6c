/*
 * Generates one bank debit note per payroll detail line of a chosen payroll header. LoadData must
 * run first, after EncabezadoViews is set: it loads the account families and bank accounts offered
 * for selection, and the detail lines with their employee, bank and department data, plus each
 * line's net total. Save then writes, for each loaded line, a transaction, a debit to the
 * department's net-salary account and a credit to the selected bank account, all under numbers
 * taken from the bank's running counter. Save commits everything in one SaveChanges call and
 * reports the outcome through the Notification event.
 */
using System.Globalization;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
    public partial class EmployeeDebitNoteGenerationWindowViewModel : ObservableObject
    {
        #region Events

        /// <summary>
        /// Raised after Save ends, with Result already holding the message to show.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;

        public async Task LoadData()
        {
            // A fresh context is used for this load only and is disposed in the finally block,
            // even if a query throws.
            JaltanixContext dbContext = new();
            try
            {
                var config = AutoMapperConfig.CreateMap();
                var mapper = new AutoMapper.Mapper(config);

                // Only families of transaction type "ND" whose Estfam status is 65 are offered.
                var cntrefams = await dbContext.Cntrefams
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.Tiptra == "ND" && x.Estfam == 65)
                    .ToListAsync();
                CntrefamViews = mapper.Map<List<CntrefamViewModel>>(cntrefams);

                var cntrebats = await dbContext.Cntrebats.
                    Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                    .ToListAsync();
                CntrebatViews = mapper.Map<List<CntrebatViewModel>>(cntrebats);

                // The filter uses EncabezadoViews, so it must be set before this call. Employees
                // without a bank account number are left out here.
                var detalles = await dbContext.Detalles
                    .Include(x => x.NomEmpleado)
                    .Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.TipoNominaId == EncabezadoViews.Id && x.TipoNominaSecuencia == EncabezadoViews.TipoSecuencia && !string.IsNullOrWhiteSpace(x.NomEmpleado!.EmpCuenban)).ToListAsync();
                DetalleViews = mapper.Map<List<DetalleViewModel>>(detalles);

                foreach (var detalle in DetalleViews)
                {
                    // Repeats the query's bank-account filter on the mapped views.
                    if (string.IsNullOrWhiteSpace(detalle.NomEmpleado.EmpCuenban))
                        continue;
                    detalle.NomEmpleado.CxcBanco = mapper.Map<CxcBancoViewModel?>(await dbContext.CxcBancos.FirstOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.BancCodigo == detalle.NomEmpleado.BancCodigo));
                    detalle.NomEmpleado.NomDepartamento = mapper.Map<NomDepartamentoViewModel>(await dbContext.NomDepartamentos.FirstOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.DepCodigo == detalle.NomEmpleado.DepCodigo));
                    // Net pay is earnings minus withholdings minus other deductions, with a null
                    // vehicle amount counted as zero. For example, salary 1000, other income 100,
                    // no commission or vacation pay and no vehicle amount give 1100 earnings.
                    // Withholdings of 30, 30, 50 and 0 make 110, and other deductions of 40 leave
                    // a Total of 950.
                    decimal TotalClaveA = detalle.EmpSue + detalle.OtrosIngresos + detalle.Comision + detalle.MontoVacaciones;
                    decimal TotalIngresos = TotalClaveA + (detalle.MontoVehiculo ?? 0);
                    decimal TotalRetenciones = detalle.DescAfp + detalle.DescSfs + detalle.DescIsr + detalle.DescSegMedico;
                    decimal TotalDescuentos = detalle.OtrosDescuentos + detalle.DescPrestamos;
                    detalle.Total = TotalIngresos - TotalRetenciones - TotalDescuentos;
                }

                // Grand total shown to the user, with any null line total counted as zero.
                TotalPagar = DetalleViews.Sum(x => x.Total ?? 0);
            }
            finally
            {
                dbContext?.Dispose();
            }

        }

        [RelayCommand]
        public async Task Save()
        {
            // Both selections are checked before any database work, so a missing choice only sets
            // Result and notifies.
            if (SelectedCntrebatView == null)
            {
                var Result = new Result
                {
                    Success = false,
                    Message = "Debe seleccionar una cuenta de banco para generar la nota de débito."
                };
                this.Result = Result;
                OpenNotification();
                return;
            }

            if (SelectedCntrefamView == null)
            {
                var Result = new Result
                {
                    Success = false,
                    Message = "Debe seleccionar una familia de cuentas para generar la nota de débito."
                };
                this.Result = Result;
                OpenNotification();
                return;
            }

            // The audit scope stays open until the method returns, so it also covers the early
            // return when no period is found.
            using var scope = AuditScope.Begin("Notas de Débito - Generación");
            JaltanixContext dbContext = new();
            try
            {
                // Reads the bank's last used debit-note number as an integer. Any failure here,
                // such as an unparsable counter, is caught below and reported in Result.
                int newDebBan = int.Parse((await dbContext.Cntrebats.SingleOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.Tipban == SelectedCntrebatView!.Tipban))!.Debban);
                foreach (var detalle in DetalleViews)
                {
                    // The counter is raised before use and written back padded to six digits. A
                    // stored "000041" becomes 42 and "000042" for the first line, then "000043"
                    // for the next.
                    newDebBan += 1;
                    SelectedCntrebatView.Debban = newDebBan.ToString("D6");

                    // Accounting periods with status 65 are reread on every line. The first period
                    // whose yyyyMMdd start and end dates enclose Date is used.
                    var activeLotes = await dbContext.SisLotes.Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.Estlot == 65).ToListAsync();
                    var lote = activeLotes.FirstOrDefault(x => DateOnly.ParseExact(x.Inilot, "yyyyMMdd", CultureInfo.InvariantCulture) <= Date && DateOnly.ParseExact(x.Finlot, "yyyyMMdd", CultureInfo.InvariantCulture) >= Date);
                    // Returning here skips SaveChanges, so nothing added on earlier lines is
                    // written. The notification is sent here because the final call below is not
                    // reached.
                    if (lote == null)
                    {
                        Result = new Result
                        {
                            Success = false,
                            Message = "No existe un período contable activo en la fecha digitada."
                        };
                        OpenNotification();
                        return;
                    }

                    // Transaction header. Its document number is the bank type followed by the
                    // padded counter, and Concepto1 and Concepto2 become its two observations.
                    dbContext.Cntretras.Add(new Cntretra
                    {
                        CiaCodigo = SharedData.CiaCodigo,
                        Pertra = lote.Numper + lote.Numlot,
                        Lottra = Date.ToString("yyyyMM"),
                        Tiptra = "ND",
                        Doctra = SelectedCntrebatView.Tipban + SelectedCntrebatView.Debban,
                        Diatra = $"{Date.Day}",
                        Cantra = "01",
                        Contra = detalle.EmpNom,
                        Digtra = $"{Date.Day}",
                        Usutra = SharedData.Nombre,
                        Codban = SelectedCntrebatView.Tipban,
                        Montra = detalle?.Total ?? 0,
                        Obst01 = Concepto1,
                        Obst02 = Concepto2,
                        Origen = "NOM",
                        Distra = SelectedCntrefamView.Tipfam ?? "",
                        IdMoneda = SelectedCntrebatView.IdMoneda,
                        Esttra = 'P'
                    });

                    // Debit side, column '1': the line's net total posted to the employee
                    // department's net-salary account.
                    await dbContext.Cntreites.AddAsync(new Cntreite
                    {
                        CiaCodigo = SharedData.CiaCodigo,
                        Pertra = lote.Numper + lote.Numlot,
                        Lottra = Date.ToString("yyyyMM"),
                        Tiptra = "ND",
                        Doctra = SelectedCntrebatView.Tipban + SelectedCntrebatView.Debban,
                        Diatra = $"{Date.Day}",
                        Cuecue = detalle.NomEmpleado.NomDepartamento!.DepSueneto,
                        Debite = detalle?.Total ?? 0,
                        Creite = 0,
                        Colite = '1',
                        Numcen = string.Empty
                    });

                    // Credit side, column '2': the same amount posted to the selected bank's
                    // account, so each note balances.
                    await dbContext.Cntreites.AddAsync(new Cntreite
                    {
                        CiaCodigo = SharedData.CiaCodigo,
                        Pertra = lote.Numper + lote.Numlot,
                        Lottra = Date.ToString("yyyyMM"),
                        Tiptra = "ND",
                        Doctra = SelectedCntrebatView.Tipban + SelectedCntrebatView.Debban,
                        Diatra = $"{Date.Day}",
                        Cuecue = SelectedCntrebatView.Cuecue,
                        Debite = 0,
                        Creite = detalle?.Total ?? 0,
                        Colite = '2'
                    });

                    // The document number is stored on both the view and the tracked database row,
                    // so the payroll line records which note paid it.
                    detalle.DocumentoNd = SelectedCntrebatView.Tipban + SelectedCntrebatView.Debban;
                    var trackedDetalle = await dbContext.Detalles.FindAsync(detalle.CiaCodigo, detalle.TipoNominaId, detalle.TipoNominaSecuencia, detalle.EmpCod);
                    if (trackedDetalle != null)
                        trackedDetalle.DocumentoNd = detalle.DocumentoNd;
                }

                // Marks the payroll header as having its debit notes generated, so this flag is
                // saved together with the notes.
                var trackedEncabezado = await dbContext.Encabezados
                    .FirstOrDefaultAsync(e => e.CiaCodigo == EncabezadoViews.CiaCodigo && e.Id == EncabezadoViews.Id && e.TipoSecuencia == EncabezadoViews.TipoSecuencia);
                if (trackedEncabezado != null)
                    trackedEncabezado.NotasdebitoGeneradas = true;

                // Only the counter moves: the view model does not carry every column of the bank row.
                (await dbContext.Cntrebats.SingleAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.Tipban == SelectedCntrebatView.Tipban)).Debban = SelectedCntrebatView.Debban;

                // One SaveChanges commits every transaction, item, detail update, header flag and
                // counter change together.
                var saved = await new GenericService<Detalle>(dbContext).SaveChanges(dbContext);
                Result = saved
                    ? new Result { Success = true, Message = "Notas de débito generadas correctamente." }
                    : new Result { Success = false, Message = "Error al generar las notas de débito." };
            }
            catch (Exception ex)
            {
                // Any exception from the queries, the parsing or the save ends up here with its
                // message appended.
                Result = new Result { Success = false, Message = "Error al generar las notas de débito: " + ex.Message };
            }
            finally
            {
                dbContext?.Dispose();
            }

            OpenNotification();
        }
        /// <summary>
        /// Raises Notification if anyone subscribed.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }

        #endregion
        #region Properties
        /// <summary>
        /// Outcome of the last Save or validation failure, read by Notification handlers.
        /// </summary>
        [ObservableProperty]
        private Result result;

        [ObservableProperty]
        private TiposNominaViewModel selectedTipoNominaView;

        /// <summary>
        /// Payroll header whose Id and TipoSecuencia select the detail lines, and whose CiaCodigo
        /// locates the header row to flag.
        /// </summary>
        [ObservableProperty]
        private EncabezadoViewModel encabezadoViews;

        /// <summary>
        /// Filled by LoadData. Save creates one debit note per entry, in list order.
        /// </summary>
        [ObservableProperty]
        private List<DetalleViewModel> detalleViews;

        [ObservableProperty]
        private List<CntrefamViewModel> cntrefamViews = [];

        [ObservableProperty]
        private CntrefamViewModel selectedCntrefamView;

        [ObservableProperty]
        private List<CntrebatViewModel> cntrebatViews = [];

        /// <summary>
        /// Bank account used for the credit side. Its Debban is overwritten with each new number
        /// during Save.
        /// </summary>
        [ObservableProperty]
        private CntrebatViewModel selectedCntrebatView;

        [ObservableProperty]
        private string concepto1 = string.Empty;

        [ObservableProperty]
        private string concepto2 = string.Empty;

        /// <summary>
        /// Posting date. It picks the accounting period, sets the yyyyMM lot and supplies the day
        /// fields. It defaults to today.
        /// </summary>
        [ObservableProperty]
        private DateOnly date = DateOnly.FromDateTime(DateTime.Now);

        /// <summary>
        /// Sum of line totals set by LoadData.
        /// </summary>
        [ObservableProperty]
        private decimal totalPagar;

        [ObservableProperty]
        private bool isEnabled = false;

        #endregion
    }
}
