using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.Utilities;
using JaltaNix.UI.BusinessLogic.DataServices.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
    /// <summary>
    /// View model for reversing payrolls, handling payroll type and header selection and payroll processing.
    /// </summary>
    public partial class PayrollReverseFormPageViewModel(): ObservableObject
    {
        /// <summary>
        /// Collection of payroll types available for selection.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(SelectedSequenceId))]
        public List<TiposNominaViewModel> tipoNominaViewList = [];

        /// <summary>
        /// Collection of payroll headers.
        /// </summary>
        [ObservableProperty]
        public List<EncabezadoViewModel> encabezados = [];

        /// <summary>
        /// Represents the currently selected payroll type.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(SelectedSequenceId))]
        public TiposNominaViewModel selectedTipoNomina;

        /// <summary>
        /// View model representing the component or summary information related to commissions.
        /// </summary>
        [ObservableProperty]
        private ComisioneViewModel comisioneView;

        /// <summary>
        /// Returns the currently selected sequence ID and updates the commission sequence accordingly.
        /// </summary>
        public int SelectedSequenceId
        {
            get
            {

                if (ComisioneView == null || SelectedTipoNomina == null || SelectedTipoNomina.Encabezados.Count == 0)
                    return -1;

                return ComisioneView.TipoSecuencia = SelectedTipoNomina.Encabezados.Any(x => x.TipoSecuencia == ComisioneView.TipoSecuencia)
                    ? ComisioneView.TipoSecuencia
                    : SelectedTipoNomina.Encabezados
                    .Any(x => x.TipoSecuencia == SelectedEncabezado?.TipoSecuencia)
                    ? SelectedEncabezado.TipoSecuencia
                    : SelectedTipoNomina.Encabezados.FirstOrDefault().TipoSecuencia;
            }
        }

        /// <summary>
        /// Retrieves the payroll types of the current company with their latest five headers in state 67.
        /// </summary>
        public async Task GetPayrolls()
        {
            using (JaltanixContext Context = new())
            {

                Mapper Map = new(AutoMapperConfig.CreateMap());
                Mapper MapPayroll = Map;


                var payrolls = await Context.TiposNominas.Where(x => x.Id > 0
                && x.CiaCodigo.Trim() == SharedData.CiaCodigo.Trim())
                    .Include(x => x.Encabezados.Where(e => e.TipoEstado == 67).OrderByDescending(x => x.TipoSecuencia).Take(5))
                    .ToListAsync();

                TipoNominaViewList = MapPayroll.Map<List<TiposNomina>, List<TiposNominaViewModel>>(payrolls);

            };
        }

        /// <summary>
        /// Data used to revert the payroll.
        /// </summary>
        [ObservableProperty]
        private RevertirNominaViewModel revertirNomina = new();

        /// <summary>
        /// Currently selected payroll header.
        /// </summary>
        [ObservableProperty]
        public EncabezadoViewModel selectedEncabezado;

        /// <summary>
        /// Executes the operation to reverse the payroll.
        /// </summary>
        public async Task ProccesPayroll()
        {

            var payrollService = new PayrollService();
            RevertirNomina.Encabezado= SelectedEncabezado;
            Result = await payrollService.ReversePayroll(RevertirNomina);
            OpenNotification();
        }

        /// <summary>
        ///  Represents event notification
        /// </summary>
        [ObservableProperty]
        private Result result = new();

        /// <summary>
        /// Occurs when an event requires user notification.
        /// </summary>
        public event EventHandler<EventArgs>? Notification;

        /// <summary>
        /// Invokes the notification event handler, if any subscribers are registered, 
        /// with the default event arguments to signal that a notification should be triggered.
        /// </summary>
        protected void OpenNotification()
        {
            Notification?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Retrieves the decrypted authorization password associated with the current user.
        /// </summary>
        public string GetAuthorizationPassword()
        {
            CryptoEngineUtil cryp = new();
            JaltanixContext data = new();
            var encryp = data.SisUsuarios.FirstOrDefault(x => x.UsuaItem == SharedData.UsuaItem).UsuaClave.Trim();
            return cryp.Domit_Encrypt_Decrypt(encryp);
        }
    }
}
