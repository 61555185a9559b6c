/*
 * Lets a user pick a schedule, see the employees of the current company assigned to it, optionally
 * filtered by name, tick some and remove their assignments. LoadData fills ListSchedule, and
 * LoadEmployee or GetData then fill ListEmployee from SelectedSchedule. Delete works on the ticked
 * rows of ListEmployee together with SelectedSchedule, so one of the loaders must have run for the
 * current schedule first. Each outcome of Delete is reported by setting Result and then raising
 * Notification.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT
{
    public partial class RemoveEmployeeScheduleFormPageViewModel : ObservableObject
    {
        [ObservableProperty]
        List<NomEmpleadoViewModel> listEmployee = new List<NomEmpleadoViewModel>();

        [ObservableProperty]
        List<EmpHorarioViewModel> listSchedule = new List<EmpHorarioViewModel>();

        [ObservableProperty]
        NomEmpleadoEmpHorarioViewModel employeeSchedule;

        /// <summary>
        /// The schedule Id used by every query and by Delete; 0 means none chosen, which Delete
        /// rejects.
        /// </summary>
        [ObservableProperty]
        int selectedSchedule = 0;

        [ObservableProperty]
        string searchText;

        [ObservableProperty]
        bool enabled;

        /// <summary>
        /// Reset to false on every reload of ListEmployee.
        /// </summary>
        [ObservableProperty]
        bool isCheckedAll = false;

        [ObservableProperty]
        Result result;
        /// <summary>
        /// Raised only after Result is set, so handlers can read Result for the message.
        /// </summary>
        public event EventHandler<EventArgs> Notification;


        [RelayCommand]
        public async void LoadData()
        {
            await LoadSchedule();
        }

        private async Task LoadSchedule()
        {
            using var dbContext = new JaltanixContext();
            // Each load builds its own mapper and opens and disposes its own context.
            var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
            var query = await dbContext.EmpHorarios.OrderBy(x => x.Id).ToListAsync();
            ListSchedule = mapper.Map<List<EmpHorario>, List<EmpHorarioViewModel>>(query);
        }

        /// <summary>
        /// Loads the employees joined to SelectedSchedule for SharedData.CiaCodigo with EmpAct
        /// equal to 65, ignoring SearchText; Delete calls it after a successful removal.
        /// </summary>
        public async Task LoadEmployee()
        {
            IsCheckedAll = false;
            using var dbContext = new JaltanixContext();
            var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
            var querySchedule = await(from empHorario in dbContext.NomEmpleadoEmpHorarios
                                      join empleado in dbContext.NomEmpleados on empHorario.EmpCod equals empleado.EmpCod
                                      where empHorario.IdHorario == SelectedSchedule && 
                                          empHorario.CiaCodigo == SharedData.CiaCodigo &&
                                          empleado.EmpAct == 65
                                      select empleado).ToListAsync();
            ListEmployee = mapper.Map<List<NomEmpleado>, List<NomEmpleadoViewModel>>(querySchedule);
        }

        public async void GetData()
        {
            IsCheckedAll = false;
            using var dbContext = new JaltanixContext();
            var mapper = new AutoMapper.Mapper(AutoMapperConfig.CreateMap());
            // Same query as LoadEmployee plus a trimmed, lower-cased substring match on EmpNom; a
            // null or blank SearchText matches everyone, e.g. " ana " matches "MARIANA".
            var querySchedule = await(from empHorario in dbContext.NomEmpleadoEmpHorarios
                                      join empleado in dbContext.NomEmpleados on empHorario.EmpCod equals empleado.EmpCod
                                      where empHorario.IdHorario == SelectedSchedule &&
                                          empHorario.CiaCodigo == SharedData.CiaCodigo &&
                                          empleado.EmpAct == 65 &&
                                          (string.IsNullOrWhiteSpace(SearchText) || empleado.EmpNom.Trim().ToLower().Contains((SearchText ?? string.Empty).Trim().ToLower()))
                                      select empleado).ToListAsync();
            ListEmployee = mapper.Map<List<NomEmpleado>, List<NomEmpleadoViewModel>>(querySchedule);
        }

        [RelayCommand]
        public async Task Delete()
        {
            Result = new Result();
            var repository = new GenericService<NomEmpleadoEmpHorario>();
            List<NomEmpleadoEmpHorario> empHorarios = new List<NomEmpleadoEmpHorario>();

            // Only checks that some list is loaded; whether anything is ticked is caught later by
            // the empHorarios count.
            if (ListEmployee == null || !ListEmployee.Any())
            {
                Result.Success = false;
                Result.Message = "No se ha seleccionado ningún nomEmpleado.";
                OpenNotification();
                return;
            }

            if (SelectedSchedule <= 0)
            {
                Result.Success = false;
                Result.Message = "Horario no válido!";
                OpenNotification();
                return;
            }

            using var dbContext = new JaltanixContext();

            // Only ticked rows take part; one ticked row with a blank CiaCodigo or EmpCod aborts
            // the whole delete before anything is removed.
            var employees = ListEmployee.Where(x => x.IsCheck);

            foreach (var item in employees)
            {
                if (string.IsNullOrWhiteSpace(item.CiaCodigo) || string.IsNullOrWhiteSpace(item.EmpCod))
                {
                    Result.Success = false;
                    Result.Message = "Información del nomEmpleado no válida.";
                    OpenNotification();
                    return;
                }

                EmployeeSchedule = new NomEmpleadoEmpHorarioViewModel()
                {
                    CiaCodigo = item.CiaCodigo,
                    IdHorario = SelectedSchedule,
                    EmpCod = item.EmpCod
                };

                // Trims both sides so padded key values still match; ticked employees with no
                // stored assignment are skipped, so three ticked employees with two matching rows
                // give two deletions.
                NomEmpleadoEmpHorario entity = await dbContext.NomEmpleadoEmpHorarios.FirstOrDefaultAsync(x =>
                    x.CiaCodigo.Trim() == EmployeeSchedule.CiaCodigo.Trim() &&
                    x.EmpCod.Trim() == EmployeeSchedule.EmpCod.Trim() &&
                    x.IdHorario == EmployeeSchedule.IdHorario);

                if (entity != null)
                {
                    empHorarios.Add(entity);
                }
            }

            // Reached when nothing was ticked or no ticked employee had a matching row.
            if (empHorarios.Count() < 1)
            {
                Result.Success = false;
                Result.Message = "No ha selecionado un nomEmpleado.";
                OpenNotification();
                return;
            }

            // All found rows go to the repository in one call, so success or failure is reported
            // once for the whole batch.
            if (await repository.DeleteRangeAsync(empHorarios))
            {
                Result.Success = true;
                Result.Message = "Se eliminaron correctamente los registros.";
                OpenNotification();
                // Reloads without the search filter, so the removed employees drop out of the
                // list.
                await LoadEmployee();
            }
            else
            {
                Result.Message = "Ocurrio un erro al eliminarar los registros.";

                OpenNotification();
            }
        }

        /// <summary>
        /// Sends this view model as sender; nothing happens when no handler is attached.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
    }
}
