/*
 * Edits a single vacation request. The constructor stores the permission URI, shows the print
 * button and sends the view model's PrintRequested event to PrintDetail. It then attaches the
 * standard form ribbon and message bar, sets the request on the view model and starts OpenAsync.
 * The employee is set either from the text box on lost focus or from the employee consultation
 * dialog. A request can be picked from a search window and loaded by its id. Printing exports the
 * report data to CSV and launches the report, or warns when there is no data.
 */
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using CustomControls = JaltaNix.UI.WPF.CustomControls;
using System.Windows;
namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

public partial class VacationRequestFormPage : Page
{
    private VacationRequestFormPageViewModel ViewModel => (VacationRequestFormPageViewModel)this.DataContext;

    private readonly string uri;

    public VacationRequestFormPage(NomSolicitudVacacioneViewModel nomSolicitudVacacioneViewModel, bool isNew, string uri)
	{
		InitializeComponent();
        // Kept for the permission check that Page_Loaded runs.
        this.uri = uri;
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Solicitud de vacaciones");
        // Solicitud is set before Open runs, so OpenAsync starts from the request passed in.
        ViewModel.Solicitud = nomSolicitudVacacioneViewModel;

        Open(isNew);
    }

    /// <summary>
    /// Called from the constructor without being awaited, so the constructor returns while
    /// OpenAsync may still be running.
    /// </summary>
    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) =>
        await this.customRibbon.ValidPermision(uri);

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Chooses the search by sender; clicks from any other sender do nothing.
        if (sender == this.empleadoLink)
            await this.SearchEmployeeAsync();
        else if (sender == this.idLink)
            await this.SearchRequestAsync();
    }

    // Empleado codigo o nombre lostfocus
    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // The text is null when the sender is not a TextBox, and it is passed on unchanged.
        await this.ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async System.Threading.Tasks.Task SearchEmployeeAsync()
    {
        // Null when the dialog is cancelled or no employee is chosen, and then the current
        // employee is left as it is.
        var selectedCode = SelectEmployeeCode();
        if (selectedCode is not null)
            await this.ViewModel.SetEmployeeAsync(selectedCode);
    }

    private static string SelectEmployeeCode()
    {
        var consultation = new EmployeeConsultationWindow();
        // ShowDialog returns bool?, so only an explicit true counts as a choice.
        return consultation.ShowDialog() == true ? consultation.SelectedEmployee?.EmpCod : null;
    }

    private async System.Threading.Tasks.Task SearchRequestAsync()
    {
        var columns = new List<GenericColumn>()
        {
            new("Id", "ID", true),
            new("Fecha", "Fecha", true),
            new("Nombre", "Nombre", true),
            new("Año", "Año", true),
            new("Estado", "Estado", true),
        };
        // The lookup list is awaited first and wrapped in its default collection view for the 800
        // by 450 search window.
        var window = new GenericSearchWindow(
            "Consulta de Solicitud de Vacaciones",
            System.Windows.Data.CollectionViewSource.GetDefaultView(await this.ViewModel.GetLookupAsync()),
            columns, width: 800, height: 450);

        // Loads a record only when the dialog returns true and the chosen item is a
        // VacationRequestLookup, whose Id is passed on.
        if (window.ShowDialog() == true &&
            window.selectedItem is VacationRequestLookup selected)
        {
            await this.ViewModel.LoadRecordAsync(selected.Id);
        }
    }

    private async void PrintDetail()
    {
        var data = await this.ViewModel.ReportData();
        // A null result is shown as the record needing to be saved before reporting.
        if (data is null)
        {
            new CustomMessageBox(
                JaltaNix.Utilities.Enums.MessageType.Warning,
                JaltaNix.Utilities.Enums.DialogType.OK,
                "Debe guardar el registro antes de generar el reporte",
                null, null, null
            ).ShowDialog();
            return;
        }

        // The CSV export runs before the print, and both use the same report name.
        FunctionCsv.ToExportCsv(data, "VacationRequestDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\VacationRequestDetailReport", "VacationRequestDetail", "VacationRequestDetailReport",
                new[] { "", "", "", "", "", "*" }
            );
    }
}
