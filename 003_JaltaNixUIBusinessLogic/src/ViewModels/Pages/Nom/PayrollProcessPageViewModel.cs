/*
 * Drives the payroll processing page: it loads the current company's active payroll types with
 * their headers and turns ribbon commands into payroll actions. A Load message addressed to this
 * view model triggers LoadPayrollTypes, which fills PayrollTypes so the user can pick
 * SelectedPayrollType. Opening, generating and closing all depend on that selection and on its
 * latest header by FechaFinal. They reach windows only through WeakReferenceMessenger messages.
 * Dispose removes the messenger registration made in the constructor.
 */
namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom
{
    using AutoMapper;
    using CommunityToolkit.Mvvm.ComponentModel;
    using CommunityToolkit.Mvvm.Input;
    using CommunityToolkit.Mvvm.Messaging;
    using JaltaNix.Data.Models;
    using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
    using JaltaNix.SharedKernel.WeakReferenceMessages;
    using JaltaNix.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;

    public partial class PayrollProcessPageViewModel : BaseViewModel, IDisposable
    {
        /// <summary>
        /// Set to true only while LoadPayrollTypes awaits its data, then set back to false.
        /// </summary>
        [ObservableProperty]
        private bool isBusy;
        [ObservableProperty]
        private ObservableCollection<TiposNominaViewModel> payrollTypes = [];
        [ObservableProperty]
        private TiposNominaViewModel selectedPayrollType;

        /// <summary>
        /// Built once per instance and used only to map loaded entities into TiposNominaViewModel
        /// collections.
        /// </summary>
        private readonly IMapper Mapper;

        public PayrollProcessPageViewModel()
        {
            Mapper = new Mapper(AutoMapperConfig.CreateMap());

            // Other view models share the same message type, so this handler acts only when both
            // the event name and the receiver match.
            WeakReferenceMessenger.Default.Register<PayrollProcessPageViewModel, EventExecutionMessage>(this, (r, m) =>
            {
                if (m.EventName == "Load" && m.Receiver == "PayrollProcessPageViewModel")
                {
                    LoadPayrollTypesCommand.ExecuteAsync(null);
                }
            });
        }

        [RelayCommand]
        public async Task RibbonNew()
        {
            await OpenPayroll();
        }

        [RelayCommand]
        public async Task RibbonRefresh()
        {
            await LoadPayrollTypes();
        }

        [RelayCommand]
        public async Task RibbonShow()
        {
            if (SelectedPayrollType is null)
                return;

            // The most recent header is the one with the latest FechaFinal. If the type has no
            // headers, nothing happens.
            EncabezadoViewModel Encabezado = SelectedPayrollType.Encabezados.OrderByDescending(e => e.FechaFinal).FirstOrDefault();

            if (Encabezado is not null)
            {
                // An open period needs a Yes answer before generation, and a No cancels. Any other
                // status generates directly.
                if (Encabezado.Status == "Abierta")
                {
                    DialogWindowYesNoMessage result = WeakReferenceMessenger.Default.Send(new DialogWindowYesNoMessage { Window = "PayrollProcessPage" });

                    if (!result.Response)
                        return;

                    await GeneratePayroll();
                }
                else
                {
                    await GeneratePayroll();
                }
            }
        }

        [RelayCommand]
        public async Task OpenPayroll()
        {
            if (SelectedPayrollType is null)
                return;

            EncabezadoViewModel Encabezado = await PayrollService.GetLastEncabezadoByType(SelectedPayrollType);

            if (Encabezado is not null)
            {
                // The new period starts the day after the last one ends and spans
                // TipoDiasFrecuencia more days. For example, a last end on day 15 with frequency
                // 14 gives days 16 to 30.
                DateOnly FechaInicioNueva = Encabezado.FechaFinal.AddDays(1);
                DateOnly FechaFinalNueva = FechaInicioNueva.AddDays(SelectedPayrollType.TipoDiasFrecuencia);

                string message = await PayrollService.OpenPayroll(SelectedPayrollType, FechaInicioNueva, FechaFinalNueva);

                WeakReferenceMessenger.Default.Send(new DialogWindowStringMessage { Message = message, Window = "OpenPayrollWindow" });

                // Reloading brings the newly opened header into SelectedPayrollType's list.
                await LoadPayrollTypes();
            }
            else
            {
                // With no previous header there is no date to continue from, so a window opens for
                // the user to set up the first period.
                WeakReferenceMessenger.Default.Send(new OpenWindowMessage<TiposNominaViewModel>("OpenPayrollWindow", SelectedPayrollType));
            }
        }

        [RelayCommand]
        public async Task GeneratePayroll()
        {
            if (SelectedPayrollType is null)
                return;

            List<EncabezadoViewModel> result = await PayrollService.CheckActiveNomina(SelectedPayrollType);

            if (result.Count > 0)
            {
                // The active check comes from the service, but the window receives the latest
                // header from the list loaded in memory. That list only changes when
                // LoadPayrollTypes runs again.
                WeakReferenceMessenger.Default.Send(new OpenWindowMessage<EncabezadoViewModel>("OpenGeneratePayrollWindow", SelectedPayrollType.Encabezados.OrderByDescending(e => e.FechaFinal).FirstOrDefault()));
            }
            else
            {
                string message = "No hay una secuencia activa para esta nomina, por favor, aperture una e intentelo de nuevo.";

                WeakReferenceMessenger.Default.Send(new DialogWindowStringMessage { Message = message });
            }
        }

        [RelayCommand]
        public async Task ClosePayroll()
        {
            if (SelectedPayrollType is null)
                return;

            List<EncabezadoViewModel> result = await PayrollService.CheckActiveNomina(SelectedPayrollType);

            if (result.Count > 0)
            {
                WeakReferenceMessenger.Default.Send(new OpenWindowMessage<EncabezadoViewModel>("OpenClosePayrollWindow", SelectedPayrollType.Encabezados.OrderByDescending(e => e.FechaFinal).FirstOrDefault()));
            }
            else
            {
                string message = "No hay una secuencia activa para esta nomina, por favor, aperture una e intentelo de nuevo.";

                WeakReferenceMessenger.Default.Send(new DialogWindowStringMessage { Message = message, Window = "PayrollProcessPage" });
            }
        }

        [RelayCommand]
        public async Task LoadPayrollTypes()
        {
            IsBusy = true;

            // Keeps types of the current company with Status true and includes only headers whose
            // TipoEstado is not 67.
            var payrollTypes = await PayrollTypeGenericService.GetListAsync(tn => tn.CiaCodigo == SharedData.CiaCodigo && tn.Status == true, null, tp => tp.Encabezados.Where(e => e.TipoEstado != 67));
            // Replacing the whole collection raises one property change, so bound views rebind
            // instead of tracking item changes.
            PayrollTypes = Mapper.Map<ObservableCollection<TiposNominaViewModel>>(payrollTypes);

            IsBusy = false;
        }

        public void Dispose()
        {
            // After this the Load handler no longer fires for this instance.
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
