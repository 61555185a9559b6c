/*
 * Drives a page for opening a payroll period. Cargar loads the company's active payroll types with
 * their headers. Choosing a type fills in the period dates and the frequency label, and
 * OpenPayroll asks for confirmation before handing the type and dates to the payroll service. The
 * start date follows on from the last header of the chosen type when one exists; otherwise it
 * starts today and stays editable. Dialogs are raised by sending WeakReferenceMessenger messages.
 */
using JaltaNix.Data.Models;
using JaltaNix.SharedKernel.WeakReferenceMessages;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.Utilities;
using AutoMapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.Windows;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;

public partial class OpenPayrollPageViewModel : BaseViewModel
{

    /// <summary>
    /// Built in the constructor from AutoMapperConfig and used by Cargar to turn payroll type
    /// entities into view models.
    /// </summary>
    private readonly IMapper Mapper;


    [ObservableProperty]
    private ObservableCollection<TiposNominaViewModel> tiposNominas = [];
    [ObservableProperty]
    private TiposNominaViewModel selectedTipoNomina;
    [ObservableProperty]
    private EncabezadoViewModel lastEncabezadoForThisType;
    [ObservableProperty]
    private bool isTipoNominaSelectionEnabled = true;
    [ObservableProperty]
    private bool isTipoNominaLabelEnabled = true;
    [ObservableProperty]
    private bool startDateIsEnabled;
    [ObservableProperty]
    private bool endDateIsEnabled;
    [ObservableProperty]
    private DateOnly selectedStartDate;
    [ObservableProperty]
    private DateOnly selectedEndDate;
    [ObservableProperty]
    private string frequency;

    public OpenPayrollPageViewModel()
    {
        var config = AutoMapperConfig.CreateMap();
        Mapper = new Mapper(config);
    }

    [RelayCommand]
    private async Task Cargar()
    {
        // Only active types of the current company are fetched, with their Encabezados included.
        var payrollTypes = await PayrollTypeGenericService
            .GetListAsync(tn => tn.CiaCodigo == SharedData.CiaCodigo
                                && tn.Status == true,
                          null,
                          [tp => tp.Encabezados]);

        TiposNominas = Mapper.Map<ObservableCollection<TiposNominaViewModel>>(payrollTypes);

        // Si la lista tiene que estar deshabilitada.
        if (SelectedTipoNomina is not null)
        {
            IsTipoNominaSelectionEnabled = false;
            IsTipoNominaLabelEnabled = true;
        }
        // Called once here so the dates and frequency are filled in before the user changes
        // anything; this uses SelectedTipoNomina, so it runs only when a type is already selected.
        if (SelectedTipoNomina is not null)
        {
            await TipoNominaSelectionChanged();
            SelectedStartDateChanged();
        }
    }

    [RelayCommand]
    public async Task OpenPayroll()
    {
        // The payroll is opened only when the reply carried by the yes/no dialog message is true,
        // and the text the service returns is then shown in a message dialog.
        var result = WeakReferenceMessenger.Default.Send(new DialogWindowYesNoMessage { Window = "OpenPayrollWindow" });

        if (result)
        {
            string message = await PayrollService.OpenPayroll(SelectedTipoNomina, SelectedStartDate, SelectedEndDate);

            WeakReferenceMessenger.Default.Send(new DialogWindowStringMessage { Message = message });
        }
    }

    [RelayCommand]
    private async Task TipoNominaSelectionChanged()
    {
        // Verificar si el tipo de nomina tiene un encabezado creado.
        var encabezado = await PayrollService.GetLastEncabezadoByType(SelectedTipoNomina);

        // With a previous header, the new period starts the day after it ends and both dates are
        // locked. For example, a FechaFinal of 15 March and 15 frequency days give 16 March to 30
        // March.
        if (encabezado is not null)
        {
            LastEncabezadoForThisType = encabezado;
            StartDateIsEnabled = false;
            EndDateIsEnabled = false;
            SelectedStartDate = LastEncabezadoForThisType.FechaFinal.AddDays(1);
            SelectedEndDate = SelectedStartDate.AddDays(SelectedTipoNomina.TipoDiasFrecuencia - 1);
        }
        else
        {
            // With no header yet, the period starts today and only the start date may be changed
            // by the user.
            SelectedStartDate = DateOnly.FromDateTime(DateTime.Now);
            SelectedEndDate = SelectedStartDate.AddDays(SelectedTipoNomina.TipoDiasFrecuencia - 1);
            StartDateIsEnabled = true;
            EndDateIsEnabled = false;
        }

        // Day counts other than 1, 7, 15 or 30 leave the label empty.
        Frequency = SelectedTipoNomina.TipoDiasFrecuencia switch
        {
            1 => "Diaria",
            7 => "Semanal",
            15 => "Quincenal",
            30 => "Mensual",
            _ => "",
        };

    }

    [RelayCommand]
    public void SelectedStartDateChanged()
    {
        // The end date is recomputed only while the start date is editable, which is the case for
        // a type with no previous header.
        if (StartDateIsEnabled)
        {
            int diasDelMes = DateTime.DaysInMonth(SelectedStartDate.Year, SelectedStartDate.Month);
            if (diasDelMes == 31)
            {
                // The end date is inclusive, so 7 days starting on 1 January end on 7 January.
                SelectedEndDate = SelectedStartDate.AddDays(SelectedTipoNomina.TipoDiasFrecuencia - 1);
            }
            else if (diasDelMes < 31)
            {
                SelectedEndDate = SelectedStartDate.AddDays(SelectedTipoNomina.TipoDiasFrecuencia - 1);
            }
        }
    }
}
