/*
 * Backs a form that records an employee's status change as an activation record and then saves the
 * selected employee row. The EmpActivacion getter lazily builds or reloads the activation view to
 * match the current NomEmpleado, using the _empActivacion cache. Save validates that view and
 * checks that the employee code exists. It then inserts or updates the activation through
 * GenericService and writes NomEmpleado through the same context. Every return path of Save fills
 * Result and raises Notification.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class EmployeeStatusChangeFormPageViewModel : ObservableObject
    {
        /// <summary>
        /// Changing the employee also raises a change for EmpActivacion, so bound views re-read the
        /// getter, which rebuilds the cache when the codes differ.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(EmpActivacion))]
        public NomEmpleado nomEmpleado;

        [ObservableProperty]
        public List<ListModuleMenu> estados = ListModuleMenu.EstadoLaboral;

        [ObservableProperty]
        public Result result;

        [ObservableProperty]
        public bool isEnabled;

        [ObservableProperty]
        public DateTime fecha = DateTime.Now;

        [ObservableProperty]
        public string observacion = string.Empty;

        [ObservableProperty]
        public string selectedStatus;

        /// <summary>
        /// Subscribers read Result after this fires; it carries no data of its own.
        /// </summary>
        public event EventHandler<EventArgs> Notification;

        private NomActivacionViewModel _empActivacion;

        /// <summary>
        /// Each read runs GetActivacionView, which may replace _empActivacion and query the
        /// database. The setter only stores the value, with no notification.
        /// </summary>
        public NomActivacionViewModel EmpActivacion { get => GetActivacionView(_empActivacion); set => _empActivacion = value; }

        [RelayCommand]
        private async Task Save()
        {
            // A new Result per call keeps an earlier save's message and data from leaking into
            // this one.
            Result = new();

            using JaltanixContext context = new();
            GenericService<NomActivacion> service = new(context);
            // Only the first validation error is shown, and nothing is written when any error
            // exists.
            List<ValidationResult> results = EmpActivacion.Validate(new ValidationContext(EmpActivacion)).ToList();
            if (results.Count > 0)
            {
                Result.Message = results[0].ErrorMessage;
                OpenNotification();
                return;
            }

            // A blank or whitespace code skips this existence check. IsEnabled is set only on this
            // path.
            if (!string.IsNullOrWhiteSpace(NomEmpleado.EmpCod) && !context.NomEmpleados.Any(a => a.EmpCod == NomEmpleado.EmpCod))
            {
                IsEnabled = true;
                Result.Message = $"No existe un nomEmpleado con este código, campo: 'Empleado'";
                OpenNotification();
                return;
            }



            // The getter is read once so every field below comes from the same instance.
            NomActivacionViewModel Aux = EmpActivacion;

            // Strings are trimmed, and a null note becomes empty. EmpNest comes from the
            // employee's EmpAct, not from the view, and the user comes from SharedData.
            NomActivacion Nemp = new()
            {
                CiaCodigo = Aux.CiaCodigo,
                Id = Aux.Id,
                EmpCod = Aux.EmpCod.Trim(),
                EmpNom = Aux.EmpNom?.Trim(),
                EmpCar = Aux.EmpCar?.Trim(),
                EmpDep = Aux.EmpDep?.Trim(),
                EmpEsta = Aux.EmpEsta,
                EmpNest = NomEmpleado.EmpAct,
                EmpFec = Aux.EmpFec,
                EmpNota = Aux.EmpNota?.Trim() ?? string.Empty,
                EmpFechaIngreso = Aux.EmpFechaIngreso,
                FechaRegistro = Aux.FechaRegistro,
                Usuario = SharedData.Nombre
            };

            // Id 0 marks a new record, which gets today's registration time. The Id read after
            // AddAsync is copied back to the view, so a later save of the same view takes the
            // update branch.
            if (Nemp.Id == 0)
            {
                Nemp.FechaRegistro = DateTime.Now;
                if (await service.AddAsync(Nemp))
                {
                    Result.Success = true;
                    Result.Message = "Registro añadido con éxito";
                    Result.Data = await service.GetByIdAsync(Nemp.Id);
                    EmpActivacion.Id = Nemp.Id;
                }
                else
                {
                    Result.Message = "Error inesperado al insertar el registro";
                }
            }
            else
            {
                // The stored row is loaded so UpdateAsync gets both the new values and the
                // existing entity.
                NomActivacion nempChangeId = await service.GetByIdAsync(Nemp.Id);

                if (await service.UpdateAsync(Nemp, nempChangeId))
                {
                    Result.Success = true;
                    Result.Message = "Registro modificado con éxito";
                    Result.Data = await service.GetByIdAsync(Nemp.Id);
                }
                else
                {
                    Result.Message = "Error inesperado al insertar el registro";
                }
            }

            // The employee row is saved even when the activation add or update reported failure.
            // Any tracked employee loaded here is detached first, so attaching NomEmpleado does
            // not clash with an entity already tracked under the same key.
            NomEmpleado nempt = context.NomEmpleados.FirstOrDefault(emp => emp.CiaCodigo == SharedData.CiaCodigo && emp.EmpCod == emp.EmpCod);

            if (nempt != null)
            {
                context.Entry(nempt).State = EntityState.Detached;
            }

            // Clearing the navigation keeps Attach from also attaching and marking the related
            // company entity.
            NomEmpleado.CiaCodigoNavigation = null;
            context.Attach(NomEmpleado);
            context.Entry(NomEmpleado).State = EntityState.Modified;
            context.NomEmpleados.Update(NomEmpleado);
            context.SaveChanges();

            // This runs only when the activation save above succeeded, and it overwrites that
            // message and success flag.
            if (Result.Success)
            {
                Result.Message = "Registro de ingresos modificado con éxito";
                Result.Success = true;
            }
            OpenNotification();
        }

        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// The cached view is kept when its code matches the employee's code. A null cache becomes
        /// a blank view dated today. With no employee selected, the note and date survive only from
        /// an unsaved view (Id 0). Otherwise the stored activation for the company and code wins,
        /// and a new view is built from the employee only when none is stored.
        /// </summary>
        private NomActivacionViewModel GetActivacionView(NomActivacionViewModel act = null)
        {
            using JaltanixContext context = new();
            if (act != null && act.EmpCod == NomEmpleado?.EmpCod)
            {
                return act;
            }

            if (act == null)
            {
                _empActivacion = new()
                {
                    EmpFec = DateOnly.FromDateTime(DateTime.Now)
                };
                return _empActivacion;
            }


            if (NomEmpleado == null)
            {
                _empActivacion = new()
                {
                    EmpNota = act.Id == 0 ? act.EmpNota : string.Empty,
                    EmpFec = act.Id == 0 ? act.EmpFec : DateOnly.FromDateTime(DateTime.Now)
                };

                return _empActivacion;
            }

            // Stored strings are trimmed when copied, so the form shows them without padding.
            NomActivacion Empleado = context.NomActivacions.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == NomEmpleado.EmpCod);


            if (Empleado != null)
            {
                _empActivacion = new()
                {
                    CiaCodigo = Empleado.CiaCodigo,
                    Id = Empleado.Id,
                    EmpCod = Empleado.EmpCod.Trim(),
                    EmpNom = Empleado.EmpNom.Trim(),
                    EmpCar = Empleado.EmpCar.Trim(),
                    EmpDep = Empleado.EmpDep.Trim(),
                    EmpEsta = Empleado.EmpEsta,
                    EmpNest = Empleado.EmpNest,
                    EmpFec = Empleado.EmpFec,
                    EmpNota = Empleado.EmpNota.Trim(),
                    EmpFechaIngreso = Empleado.EmpFechaIngreso,
                    FechaRegistro = Empleado.FechaRegistro
                };
                return _empActivacion;
            }

            // Unsaved input carries over, and values tied to another saved record do not. For
            // example, if act.Id is 5 and the new employee has no stored record, the view gets 'A'
            // for both EmpEsta and EmpNest, today's date and an empty note. If act.Id is 0, the
            // note, date and EmpNest carry over, and EmpEsta comes from the employee's EmpAct.
            _empActivacion = new()
            {
                CiaCodigo = SharedData.CiaCodigo,
                EmpCod = NomEmpleado.EmpCod.Trim(),
                EmpNom = NomEmpleado.EmpNom?.Trim(),
                EmpCar = NomEmpleado.EmpCargo?.Trim(),
                EmpDep = NomEmpleado.DepCodigo?.Trim(),
                EmpEsta = act.Id == 0 ? NomEmpleado.EmpAct : 'A',
                EmpNest = act.Id == 0 ? act.EmpNest : 'A',
                EmpFec = act.Id == 0 ? act.EmpFec : DateOnly.FromDateTime(DateTime.Now),
                EmpNota = act.Id == 0 ? act.EmpNota : string.Empty,
                EmpFechaIngreso = NomEmpleado.EmpFechai
            };
            return _empActivacion;
        }
    }
}
