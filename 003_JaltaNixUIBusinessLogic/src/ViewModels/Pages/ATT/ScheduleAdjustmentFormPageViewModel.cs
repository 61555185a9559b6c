/*
 * Two editing paths share this view model, both built on the form base class. The single-employee
 * path opens a stored employee through OpenAsync, fills the schedule picker with
 * LoadHorariosAsync, and in CheckSaveAsync rebuilds the entity from its stored row so that only
 * IdHorario changes. The bulk path starts with the constructor, ListNomDepartamento and the two
 * schedule loaders, which fill the department, cost-center and schedule choices. Search then fills
 * CurrentListNomEmpleado for one department, cost center and current schedule, and Save writes
 * SelectedEmpHorario to every row in NewListNomEmpleado. OpenNotification clears both employee
 * lists and then raises Notification, so the view shows the message in Result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;

using JaltaNix.UI.BusinessLogic.DataServices.Services;
using AutoMapper;

using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;


namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT
{
    public partial class ScheduleAdjustmentFormPageViewModel : FormPageViewModel<NomEmpleado, ScheduleAdjustmentRowViewModel>
    {
        /// <summary>
        /// The page (StandardFormPage) moves one employee of the company to the schedule picked from Horarios:
        /// the form opens editable on a stored employee, and only its schedule is written.
        /// </summary>
        [ObservableProperty] private List<EmpHorarioViewModel> horarios = [];

        public override async Task OpenAsync(bool viewMode)
        {
            // The base form is always opened with true, whatever the caller passes. The caller's
            // flag is applied afterwards, as IsEnabled, and IsNew is forced to false so the item
            // is treated as an existing employee.
            await base.OpenAsync(true);
            // Stamps the current company code on the item, so CheckSaveAsync can find the stored
            // employee under the same company.
            Item!.CiaCodigo = SharedData.CiaCodigo;
            (IsNew, IsEnabled) = (false, viewMode);
        }

        public async Task LoadHorariosAsync()
        {
            using var context = new JaltanixContext();
            // Schedules are sorted by NomHorario before mapping, so the picker lists them
            // alphabetically.
            Horarios = Mapper.Map<List<EmpHorarioViewModel>>(await context.EmpHorarios.OrderBy(x => x.NomHorario).ToListAsync());
        }

        protected override async Task<string?> CheckSaveAsync(NomEmpleado entity)
        {
            using var context = new JaltanixContext();
            // The stored row is read without tracking, by company code and EmpCod, so this context
            // never holds a tracked copy of the employee.
            var stored = await context.NomEmpleados.AsNoTracking().FirstOrDefaultAsync(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == entity.EmpCod);
            // A missing employee produces this message instead of null.
            if (stored == null) return "El empleado no existe";
            // Only the schedule picked on the form is moved onto the stored copy.
            stored.IdHorario = entity.IdHorario;
            // Copies every stored value back onto the edited entity, so any other field changed on
            // the form is reset to its stored value. The entity that goes on to be saved then
            // differs from the stored row only in IdHorario.
            context.Entry(entity).CurrentValues.SetValues(stored);
            return null;
        }

        #region ObservableProperties

        /// <summary>
        /// Rows returned by the last search, that is, the employees currently on the filtered
        /// schedule.
        /// </summary>
        [ObservableProperty]
        private List<NomEmpleadoViewModel> currentListNomEmpleado;

        /// <summary>
        /// Rows chosen for reassignment. Save writes SelectedEmpHorario to each of them.
        /// </summary>
        [ObservableProperty]
        private List<NomEmpleadoViewModel> newListNomEmpleado;

        /// <summary>
        /// Target schedule id for Save. A value of 0 is written as a null IdHorario.
        /// </summary>
        [ObservableProperty]
        private int selectedEmpHorario;

        [ObservableProperty]
        private bool enabled;

        [ObservableProperty]
        private bool showProgressBar;

        /// <summary>
        /// Holds the message, and for Save the success flag, that the notification shows. A new
        /// instance is created before each message.
        /// </summary>
        [ObservableProperty]
        private Result result;

        [ObservableProperty]
        private bool isDelete;

        [ObservableProperty]
        private List<NomDepartamentoViewModel> nomDepartamentoView;

        [ObservableProperty]
        private List<EmpHorarioViewModel> currentSchedule;

        [ObservableProperty]
        private List<EmpHorarioViewModel> newSchedule;

        [ObservableProperty]
        private string departmentSelected;

        /// <summary>
        /// Schedule filter for SearchEmployees. A value of 0 matches employees whose IdHorario is
        /// null.
        /// </summary>
        [ObservableProperty]
        private int currrentScheduleSelected;

        /// <summary>
        /// Percentage of rows mapped so far, updated on each pass of the search loop.
        /// </summary>
        [ObservableProperty]
        private double progressPercentage;

        [ObservableProperty]
        private string costCenterSelected;

        [ObservableProperty]
        private List<CntrecenViewModel> listCntRecen;

        #endregion

        /// <summary>
        /// Event to open the notification.
        /// </summary>
        public event EventHandler<EventArgs> Notification;

        /// <summary>
        /// Cost centers are loaded synchronously during construction, filtered by the company code
        /// SharedData holds at that moment. They are projected directly to CntrecenViewModel
        /// without AutoMapper.
        /// </summary>
        public ScheduleAdjustmentFormPageViewModel()
        {
            currentListNomEmpleado = new List<NomEmpleadoViewModel>();
            newListNomEmpleado = new List<NomEmpleadoViewModel>();
            showProgressBar = false;
            // Starts as an empty string, so a search run before a center is picked takes the
            // warning branch.
            costCenterSelected = string.Empty;

            listCntRecen = new JaltanixContext().Cntrecens
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .Select(x => new CntrecenViewModel
                {
                    CiaCodigo = x.CiaCodigo,
                    Numecen = x.Numecen,
                    Desccen = x.Desccen
                })
                .ToList();
        }

        /// <summary>
        /// Method to obtain Department List
        /// </summary>
        public async Task ListNomDepartamento()
        {
            // Each loader opens its own context and disposes it when the method returns. The lists
            // it fills are plain objects and do not depend on the context.
            using var dbContext = new JaltanixContext();
            var repository = new GenericService<NomDepartamento>(dbContext);
            var mapper = new Mapper(AutoMapperConfig.CreateMap());

            // The shared company code is trimmed here before comparison, because department rows
            // are matched on the trimmed code.
            var data = await repository.GetListAsync(x => x.CiaCodigo == SharedData.CiaCodigo.Trim());

            NomDepartamentoView = mapper.Map<List<NomDepartamentoViewModel>>(data);
        }

        /// <summary>
        /// Method to download the schedule of employees
        /// </summary>
        public async Task ListCurrentSchedule()
        {
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<EmpHorario>(dbContext);

            var data = await repository.GetListAsync();

            CurrentSchedule = mapper.Map<List<EmpHorarioViewModel>>(data);
            // Appends a "Sin Horario" entry with Id 0 after the stored schedules. Choosing it as
            // the current schedule makes SearchEmployees look for employees with no IdHorario.
            CurrentSchedule.Add(new EmpHorarioViewModel 
            { 
                Id = 0,
                NomHorario = "Sin Horario"
            });
        }

        /// <summary>
        /// Method to download the schedule of employees
        /// </summary>
        public async Task ListNewSchedule()
        {
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<EmpHorario>(dbContext);

            var data = await repository.GetListAsync();

            // This builds the same list as ListCurrentSchedule but into a separate instance, so
            // the current and new pickers do not share one list.
            NewSchedule = mapper.Map<List<EmpHorarioViewModel>>(data);
            // In this list the Id 0 entry means "remove the schedule", because Save turns 0 into
            // null.
            NewSchedule.Add(new EmpHorarioViewModel
            {
                Id = 0,
                NomHorario = "Sin Horario"
            });
        }

        /// <summary>
        /// Method for search employees
        /// </summary>
        public async Task SearchEmployees()
        {
            using var dbContext = new JaltanixContext();
            // This total is the divisor for ProgressPercentage. It is counted before the
            // department, center and schedule filters apply, so it can exceed the number of rows
            // the search returns.
            int totalRecords = await dbContext.NomEmpleados.Where(empleado => empleado.CiaCodigo == SharedData.CiaCodigo && (empleado.EmpAct != 76 || empleado.EmpAct != 68)).CountAsync();
            int processedRecords = 0;

            var repository = new GenericService<NomEmpleado>(dbContext);
            // Both a department and a cost center must be non-blank. Otherwise no query runs, and
            // the warning branch clears the lists and notifies.
            if (DepartmentSelected != null && !string.IsNullOrEmpty(DepartmentSelected.Trim()) && CostCenterSelected != null && !string.IsNullOrEmpty(CostCenterSelected.Trim()))
            {
                var listEmpleadoViewModels = new List<NomEmpleadoViewModel>();

                // Company, department and cost-center codes are compared after trimming on both
                // sides, so padded values stored in the database still match.
                var listEmpleado = await dbContext.NomEmpleados.Where(employee => employee.CiaCodigo.Trim().Equals(SharedData.CiaCodigo.Trim())
                && (string.IsNullOrEmpty(DepartmentSelected.Trim()) || employee.DepCodigo.Trim().Equals(DepartmentSelected.Trim()))
                && ((CurrrentScheduleSelected == 0 && employee.IdHorario == null) || employee.IdHorario.Equals(CurrrentScheduleSelected))
                && (string.IsNullOrEmpty(CostCenterSelected.Trim()) || employee.Numcen.Trim().Equals(CostCenterSelected.Trim()))).ToListAsync();

                // Each entity is copied field by field into a NomEmpleadoViewModel, including
                // IdHorario. Save maps these view models back to entities, so the copied fields
                // determine what is written back.
                foreach (var empleado in listEmpleado)
                {
                    listEmpleadoViewModels.Add(new NomEmpleadoViewModel
                    {
                        CiaCodigo = empleado.CiaCodigo,
                        ProCod = empleado.ProCod,
                        EmpCod = empleado.EmpCod,
                        EmpApellidos = empleado.EmpApellidos,
                        EmpNombres = empleado.EmpNombres,
                        EmpNom = empleado.EmpNom,
                        EmpDir = empleado.EmpDir,
                        EmpCiu = empleado.EmpCiu,
                        EmpCed = empleado.EmpCed,
                        EmpFechan = empleado.EmpFechan,
                        EmpLugnac = empleado.EmpLugnac,
                        EmpNacio = empleado.EmpNacio,
                        DepCodigo = empleado.DepCodigo,
                        EmpCargo = empleado.EmpCargo,
                        EmpTel = empleado.EmpTel,
                        EmpFechai = empleado.EmpFechai,
                        EmpFechas = empleado.EmpFechas,
                        EmpSex = empleado.EmpSex,
                        EmpNiv = empleado.EmpNiv,
                        EmpEstr = empleado.EmpEstr,
                        EmpEstcivil = empleado.EmpEstcivil,
                        EmpSsn = empleado.EmpSsn,
                        EmpSmed = empleado.EmpSmed,
                        EmpSue = empleado.EmpSue,
                        EmpDesp = empleado.EmpDesp,
                        EmpBalp = empleado.EmpBalp,
                        EmpDesf = empleado.EmpDesf,
                        EmpBalf = empleado.EmpBalf,
                        EmpDesco = empleado.EmpDesco,
                        EmpTiponom = empleado.EmpTiponom,
                        EmpTipopag = empleado.EmpTipopag,
                        EmpCuenban = empleado.EmpCuenban,
                        EmpPagh = empleado.EmpPagh,
                        EmpPage = empleado.EmpPage,
                        EmpTrabvac = empleado.EmpTrabvac,
                        EmpFeciniv = empleado.EmpFeciniv,
                        EmpRegreso = empleado.EmpRegreso,
                        EmpIncentivo = empleado.EmpIncentivo,
                        EmpAcumulado = empleado.EmpAcumulado,
                        EmpPagos = empleado.EmpPagos,
                        EmpAfp = empleado.EmpAfp,
                        EmpDespcoop = empleado.EmpDespcoop,
                        EmpBalpcoop = empleado.EmpBalpcoop,
                        EmpAhorros = empleado.EmpAhorros,
                        EmpBalahorros = empleado.EmpBalahorros,
                        EmpIncentivof = empleado.EmpIncentivof,
                        EmpNota = empleado.EmpNota,
                        EmpAct = empleado.EmpAct,
                        EmpDescFijoIsr = empleado.EmpDescFijoIsr,
                        EmpIncentivov = empleado.EmpIncentivov,
                        EmpVehiculo = empleado.EmpVehiculo,
                        EmpFecvac = empleado.EmpFecvac,
                        EmpHorae = empleado.EmpHorae,
                        EmpHoras = empleado.EmpHoras,
                        EmpHn = empleado.EmpHn,
                        EmpHe = empleado.EmpHe,
                        EmpThn = empleado.EmpThn,
                        EmpThe = empleado.EmpThe,
                        EmpHorae2 = empleado.EmpHorae2,
                        EmpHoras2 = empleado.EmpHoras2,
                        EmpDial = empleado.EmpDial,
                        EmpCtasmed = empleado.EmpCtasmed,
                        EmpCtaprest = empleado.EmpCtaprest,
                        EmpComision = empleado.EmpComision,
                        EmpDessuper = empleado.EmpDessuper,
                        EmpCoopotro = empleado.EmpCoopotro,
                        EmpBalacumulado = empleado.EmpBalacumulado,
                        EmpProvincia = empleado.EmpProvincia,
                        EmpSector = empleado.EmpSector,
                        EmpPais = empleado.EmpPais,
                        IdSangre = empleado.IdSangre,
                        EmpSupervisor = empleado.EmpSupervisor,
                        AseguradoraId = empleado.AseguradoraId,
                        NacionalidadId = empleado.NacionalidadId,
                        AdmFondosId = empleado.AdmFondosId,
                        AdmRiesgoId = empleado.AdmRiesgoId,
                        CargoId = empleado.CargoId,
                        NivelId = empleado.NivelId,
                        IdPais = empleado.IdPais,
                        IdProvincia = empleado.IdProvincia,
                        IdSector = empleado.IdSector,
                        EmpLlave = empleado.EmpLlave,
                        EmpCarnet = empleado.EmpCarnet,
                        IdCiudad = empleado.IdCiudad,
                        CodigoPonche = empleado.CodigoPonche,
                        CenCodigo = empleado.CenCodigo,
                        EmpDieta = empleado.EmpDieta,
                        EmpNss = empleado.EmpNss,
                        Numcen = empleado.Numcen,
                        EmpEmail = empleado.EmpEmail,
                        EmpEmail2 = empleado.EmpEmail2,
                        EmpCelular = empleado.EmpCelular,
                        EmpPasaporte = empleado.EmpPasaporte,
                        EmpFlota = empleado.EmpFlota,
                        EmpFax = empleado.EmpFax,
                        EmpEmailEmpresa = empleado.EmpEmailEmpresa,
                        EmpNoLicencia = empleado.EmpNoLicencia,
                        EmpCategoriaLicencia = empleado.EmpCategoriaLicencia,
                        EmpFechaLicencia = empleado.EmpFechaLicencia,
                        EmpNotaLicencia = empleado.EmpNotaLicencia,
                        EmpNombreEmergencia = empleado.EmpNombreEmergencia,
                        EmpTelEmergencia = empleado.EmpTelEmergencia,
                        EmpDireccionEmergencia = empleado.EmpDireccionEmergencia,
                        EmpAlergias = empleado.EmpAlergias,
                        EmpMedico = empleado.EmpMedico,
                        EmpTelMedico = empleado.EmpTelMedico,
                        EmpFoto = empleado.EmpFoto,
                        EmpTelEmpresa = empleado.EmpTelEmpresa,
                        DiasTrabajados = empleado.DiasTrabajados,
                        ClieCodigo = empleado.ClieCodigo,
                        RequierePonche = empleado.RequierePonche,
                        BancCodigo = empleado.BancCodigo,
                        EmpSalarioTrece = empleado.EmpSalarioTrece,
                        TipoNominaId = empleado.TipoNominaId,
                        EmpNumerovisa = empleado.EmpNumerovisa,
                        EmpNumeropasaporte = empleado.EmpNumeropasaporte,
                        CodHorario = empleado.CodHorario,
                        EmpImagen = empleado.EmpImagen,
                        NomSerial = empleado.NomSerial,
                        RepCodigo = empleado.RepCodigo,
                        EmpImprimirvolante = empleado.EmpImprimirvolante,
                        IdHorario = empleado.IdHorario,
                        MontoPagadoOtrosagentes = empleado.MontoPagadoOtrosagentes,
                        EmpleadoNotas = empleado.EmpleadoNotas,
                        IdTipoIdentificacion = empleado.IdTipoIdentificacion,
                    });

                    // Progress grows by one row per pass. For example, 3 of 12 rows gives (3 / 12)
                    // × 100 = 25. The cast to double keeps the division from truncating to 0.
                    processedRecords++;
                    ProgressPercentage = ((double)processedRecords / totalRecords) * 100.0;
                }

                // The result list is assigned once, after the loop, so the view receives one
                // complete list rather than one change per row.
                CurrentListNomEmpleado = listEmpleadoViewModels;
            }
            else
            {
                // A new Result is created here with only a message, so Success keeps its default
                // value.
                Result = new Result();
                Result.Message = "Debe seleccionar un centro y departamento para filtrar";

                // OpenNotification also empties both employee lists, so the previous search
                // results disappear along with the warning.
                OpenNotification();
            }
        }

        /// <summary>
        /// Method to Search Schedules
        /// </summary>
        [RelayCommand]
        public async Task Search()
        {
            // The progress bar is shown only while SearchEmployees runs and is hidden once it
            // returns.
            ShowProgressBar = true;

            await SearchEmployees();

            ShowProgressBar = false;
        }

        /// <summary>
        /// Method to save employees with updated schedules
        /// </summary>
        [RelayCommand]
        private async Task Save()
        {
            // Save does nothing when no rows are selected: it creates no Result and raises no
            // notification.
            if (NewListNomEmpleado.Count < 1) return;

            Result = new Result();
            using var dbContext = new JaltanixContext();
            var mapper = new Mapper(AutoMapperConfig.CreateMap());
            var repository = new GenericService<NomEmpleado>(dbContext);

            var list = new List<NomEmpleadoViewModel>();
            // The selected view models are modified in place, so the new schedule is visible on
            // those same row objects even before the database update.
            foreach (var item in NewListNomEmpleado) {
                // For example, a SelectedEmpHorario of 7 sets each row's IdHorario to 7, while 0
                // (the "Sin Horario" choice) sets it to null.
                item.IdHorario = SelectedEmpHorario != 0 ? SelectedEmpHorario : null;
                list.Add(item);
            }

            // The rows are mapped back to NomEmpleado entities and updated together. The boolean
            // from UpdateRangeAsync picks between the success and error messages.
            if (await repository.UpdateRangeAsync(mapper.Map<List<NomEmpleado>>(list)))
            {
                Result.Success = true;
                Result.Message = "Horarios actualizados con exito";
            }
            else Result.Message = "Error inesperado al actualizar el registro";

            // The notification fires in both outcomes. It also clears the selected and current
            // lists, so the next change starts from a fresh search.
            OpenNotification();

        }

        /// <summary>
        /// Event method to open the notification.
        /// </summary>
        protected void OpenNotification()
        {
            // Both lists are replaced with new empty instances rather than cleared, so bound views
            // receive a property change and redraw.
            NewListNomEmpleado = new List<NomEmpleadoViewModel>();
            CurrentListNomEmpleado = new List<NomEmpleadoViewModel>();

            // The event fires only after the lists are reset and Result has been set, so a handler
            // that reads Result sees the message for this operation.
            Notification?.Invoke(this, EventArgs.Empty);
        }
    }
}
