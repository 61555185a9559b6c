/*
 * Backs a work contract form that holds schedule times as strings, the selected employee and the
 * legal representative. LoadData first checks the six time fields and then the employee, in a
 * fixed order. The first missing value writes a message into Result and raises Notification, and
 * loading stops there. Only when every value is present does it fetch the first
 * NomConfLiquidacionInfo row into RepresentanteLegal. Subscribers are expected to read Result when
 * the event fires.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh
{
    public partial class WorkContractFormPageViewModel : ObservableObject
    {
        /// <summary>
        /// The times stay as raw strings, and validation checks only that they are not blank, not
        /// that they are in a valid format.
        /// </summary>
        [ObservableProperty] private string horaInicioLunes = string.Empty;
        [ObservableProperty] private string horaFinLunes = string.Empty;
        [ObservableProperty] private string horaInicioSabado = string.Empty;
        [ObservableProperty] private string horaFinSabado = string.Empty;
        [ObservableProperty] private string horaInicioAlmuerzo = string.Empty;
        [ObservableProperty] private string horaFinAlmuerzo = string.Empty;
        /// <summary>
        /// This must be set before LoadData is called, or validation fails after all six times have
        /// passed.
        /// </summary>
        [ObservableProperty] private NomEmpleado empleado;
        [ObservableProperty] private NomConfLiquidacionInfo representanteLegal;
        /// <summary>
        /// It is replaced on every validation pass, so handlers see only the message from the
        /// latest failure.
        /// </summary>
        [ObservableProperty] private  Result result;

        /// <summary>
        /// Because the else-if chain stops at the first failure, this is raised at most once per
        /// validation.
        /// </summary>
        public event EventHandler<EventArgs> Notification;

        public async Task LoadData()
        {
            await GetData();
        }

        private async Task GetData()
        {
            if (!ValidateCamp())
                return;

            var dbContext = new JaltanixContext();

            // The query has no filter or ordering, so it takes whichever row comes back first; an
            // empty table leaves RepresentanteLegal null.
            RepresentanteLegal = await dbContext.NomConfLiquidacionInfos.FirstOrDefaultAsync();
        }

        /// <summary>
        /// For example, if HoraInicioLunes is filled and HoraFinLunes is blank, only the message
        /// for the weekday end time is set, and the remaining fields are not checked.
        /// </summary>
        private bool ValidateCamp()
        {
            bool isValid = true;
            // A fresh Result stops an earlier failure message from lingering after a pass that
            // succeeds.
            Result = new Result();

            if (string.IsNullOrWhiteSpace(HoraInicioLunes))
            {
                Result.Message = "Debe establecer una hora inicial para el horario de lunes a viernes";
                isValid = false;

                this.OpenNotification();
            }
            else if (string.IsNullOrWhiteSpace(HoraFinLunes))
            {
                Result.Message = "Debe establecer una hora final para el horario de lunes a viernes";
                isValid = false;

                this.OpenNotification();
            }
            else if (string.IsNullOrWhiteSpace(HoraInicioSabado))
            {
                Result.Message = "Debe establecer una hora inicial para el horario del sabado";
                isValid = false;

                this.OpenNotification();
            }
            else if (string.IsNullOrWhiteSpace(HoraFinSabado))
            {
                Result.Message = "Debe establecer una hora final para el horario del sabado";
                isValid = false;

                this.OpenNotification();
            }
            else if (string.IsNullOrWhiteSpace(HoraInicioAlmuerzo))
            {
                Result.Message = "Debe establecer una hora inicial para el horario de Almuerzo";
                isValid = false;

                this.OpenNotification();
            }
            else if (string.IsNullOrWhiteSpace(HoraFinAlmuerzo))
            {
                Result.Message = "Debe establecer una hora final para el horario de Almuerzo";
                isValid = false;

                this.OpenNotification();
            }
            else if (Empleado is null)
            {
                Result.Message = "Debe seleccionar un nomEmpleado";
                isValid = false;

                this.OpenNotification();
            }

            return isValid;
        }

        /// <summary>
        /// The null-conditional invoke makes this a no-op when nothing has subscribed, and being
        /// protected lets derived view models raise it.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }
    }
}
