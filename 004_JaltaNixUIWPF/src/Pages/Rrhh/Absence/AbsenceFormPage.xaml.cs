/*
 * Hosts the absence request form. The constructor wires the ribbon, message bar and print event to
 * the view model through StandardFormPage.Attach, assigns the absence detail, then starts opening
 * it in new or edit mode. Link buttons lead to the employee, notifier, existing-absence and
 * absence-type lookups, and each of these hands its chosen value back to the view model. Ribbon
 * permissions are checked against the route uri once the page loads. Printing exports the view
 * model's report data to CSV before launching the report.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities.Enums;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Absence;

/// <summary>
/// Página WPF para captura y gestión de solicitudes de ausencia del trabajador.
/// </summary>
/// <remarks>
/// Coordina la navegación del detalle de ausencia, la búsqueda de empleados y registros existentes y
/// la disponibilidad de acciones del <see cref="CustomRibbonForm"/>. Delega las reglas de negocio y la
/// persistencia al <see cref="BusinessLogic.ViewModels.Pages.Rrhh.AbsenceFormPageViewModel"/>.
/// </remarks>
public partial class AbsenceFormPage : Page
{
    /// <summary>
    /// Route identifier kept from the constructor; it is used for the ribbon permission check on
    /// load and is passed on to the absence-type form page.
    /// </summary>
    private readonly string uri;
    /// <summary>
    /// Casts the DataContext on every access, so it relies on the page markup having set an
    /// AbsenceFormPageViewModel; the cast throws otherwise, and it is only usable after
    /// InitializeComponent.
    /// </summary>
    private AbsenceFormPageViewModel ViewModel => (AbsenceFormPageViewModel)DataContext;

    /// <summary>
    /// Inicializa una instancia de la clase <see cref="AbsenceFormPage" /> con el contexto de ausencia indicado.
    /// </summary>
    /// <param name="nomEmpAusenciaViewModel">ViewModel del detalle de ausencia que se gestiona.</param>
    /// <param name="isNew">Indica si la página se abre para la creación de ausencia.</param>
    /// <param name="uri">Identificador de la ruta funcional para la validación de permisos.</param>
    public AbsenceFormPage(NomEmpAusenciaViewModel nomEmpAusenciaViewModel, bool isNew, string uri)
    {
        InitializeComponent();

        this.uri = uri;
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Ausencia");
        // The detail is assigned before Open so that OpenAsync works on the passed absence.
        ViewModel.Ausencia = nomEmpAusenciaViewModel;
        // Open is async void, so the constructor returns before OpenAsync completes.
        Open(isNew);
    }

    private async void Open(bool isNew)
    {
        await ViewModel.OpenAsync(isNew);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Dispatches by comparing the sender with each link control, and a sender matching none of
        // them does nothing. The notifier link passes the selected code straight through, even
        // null on a cancelled dialog, whereas the employee link skips the update when nothing is
        // chosen.
        if (sender == empleadoLink)
            await SearchEmployeeAsync();
        else if (sender == notificadoLink)
            ViewModel.SetNotifier(SelectEmployeeCode());
        else if (sender == idLink)
            await SearchAbsenceAsync();
        else if (sender == tipoausenciaLink)
            await OpenAbsenceTypeFormAsync();
    }

    private async void Codigo_empleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // A sender that is not a TextBox passes null as the code.
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async System.Threading.Tasks.Task SearchEmployeeAsync()
    {
        string? code = SelectEmployeeCode();

        if (code != null)
            await ViewModel.SetEmployeeAsync(code);
    }

    private static string? SelectEmployeeCode()
    {
        var window = new EmployeeConsultationWindow();
        // Null when the dialog is not confirmed or no employee is selected.
        return window.ShowDialog() == true ? window.SelectedEmployee?.EmpCod : null;
    }

    private async System.Threading.Tasks.Task SearchAbsenceAsync()
    {
        // Grid columns are bound by property name to AbsenceLookup, so renaming those properties
        // keeps the columns in step.
        List<GenericColumn> columns = new(4)
        {
            new(nameof(BusinessLogic.ViewModels.Pages.Rrhh.AbsenceLookup.IdAusencia), "ID", true),
            new(nameof(BusinessLogic.ViewModels.Pages.Rrhh.AbsenceLookup.EmpCod), "Codigo", true),
            new(nameof(BusinessLogic.ViewModels.Pages.Rrhh.AbsenceLookup.AusFecha), "Desde", true),
            new(nameof(BusinessLogic.ViewModels.Pages.Rrhh.AbsenceLookup.AusFechaf), "Hasta", true)
        };
        var window = new GenericSearchWindow(
            "Consulta de Ausencia",
            System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()),
            columns, 800, 450);

        // The record loads only on a confirmed dialog whose selection is an AbsenceLookup;
        // otherwise the form stays unchanged.
        if (window.ShowDialog() == true && window.selectedItem is BusinessLogic.ViewModels.Pages.Rrhh.AbsenceLookup selected)
            await ViewModel.LoadRecordAsync(selected.IdAusencia);
    }

    private async System.Threading.Tasks.Task OpenAbsenceTypeFormAsync()
    {
        var frame = new Frame();
        frame.Navigate(
            new AbsenceAndType.AbsenceTypeFormPage(new NomTipoAusenciaViewModel(), true, uri),
            UriKind.Relative);

        var tab = new TabItem
        {
            Header = "Nuevo tipo de ausencia",
            Content = frame,
            Tag = new TabProperties
            {
                Height = 400,
                Width = 600,
                Path = "Nuevo tipo de ausencia"
            }
        };

        // The main window counts as opened as soon as DisengageTab is called, while the secondary
        // window reports it through its awaited result. In any other host nothing opens and the
        // type list is not reloaded.
        bool opened = false;

        if (System.Windows.Window.GetWindow(this) is MainWindow mainWindow)
        {
            mainWindow.tabControl.DisengageTab(tab, false);
            opened = true;
        }
        else if (System.Windows.Window.GetWindow(this) is SecondaryWindow secondaryWindow)
        {
            opened = await secondaryWindow.tabSecondControl.DisengageTabAsync(tab, false);
        }

        if (opened)
            await ViewModel.LoadTipoAusenciaList();
    }

    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();

        // Null report data means the record has not been saved yet, so the user is warned and
        // neither the export nor the report runs.
        if (data == null)
        {
            _ = new CustomMessageBox(
                MessageType.Warning,
                DialogType.Information,
                "Debe guardar el registro antes de generar el reporte").ShowDialog();
            return;
        }

        // Writes the CSV under the report's name before the report itself is launched.
        FunctionCsv.ToExportCsv(data, "AbsenceDetailReport");

        ReportLauncher.Print(
            @"Rrhh\Detailed\AbsenceDetailReport",
            "AbsenceDetail",
            "AbsenceDetailReport",
            "", "", "", "", "", "*");
    }
}
