/*
 * Edits one recognition record and adds lookups reached from links on the form: picking an
 * employee, jumping to another recognition, and creating a new motive. The view model's
 * PrintRequested event triggers a CSV export followed by a report print. The list page uri serves
 * the ribbon permission check on load and is also passed to any motive form opened from here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Pages.Rrhh.Recognition;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities.Enums;

namespace JaltaNix.UI.WPF.Pages.Rrhh.RecognitionAndType;

public partial class RecognitionFormPage : Page
{
    private readonly string uri;
    private RecognitionFormPageViewModel ViewModel => (RecognitionFormPageViewModel)DataContext;

    public RecognitionFormPage(
        ReconocimientoViewModel reconocimientoViewModel, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Reconocimiento");
        ViewModel.Reconocimiento = reconocimientoViewModel;
        // The constructor cannot await, so Open starts OpenAsync and returns at its first await.
        // Reconocimiento has already been assigned by then.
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

    #region Search navigated from link
    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Dispatches by comparing sender with the named link controls; a click from any other
        // control does nothing.
        if (sender == empleadoLink) await SearchEmployeeAsync();
        else if (sender == idLink) await SearchRecognitionAsync();
        else if (sender == motivoLink) await OpenMotiveFormAsync();
    }

    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // A sender that is not a TextBox passes null to SetEmployeeAsync.
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async Task SearchEmployeeAsync()
    {
        var code = SelectEmployeeCode();
        if (code != null) await ViewModel.SetEmployeeAsync(code);
    }

    private static string? SelectEmployeeCode()
    {
        var window = new EmployeeConsultationWindow();
        // ShowDialog returns bool?, so only an explicit true counts. Cancelling, closing, or
        // confirming with no employee selected yields null, and the caller then skips the update.
        return window.ShowDialog() == true ? window.SelectedEmployee?.EmpCod : null;
    }

    private async Task SearchRecognitionAsync()
    {
        List<GenericColumn> columns =
        [
            new("Id", "ID"),
            new("Codigo", "Codigo"),
            new("Nombre", "Nombre"),
            new("Motivo", "Motivo"),
            new("Fecha", "Fecha")
        ];
        // Each column pair maps a lookup property to its header. The lookup rows are wrapped in
        // their default collection view and shown in an 800 by 450 window.
        var window = new GenericSearchWindow(
            "Consulta de Reconocimientos",
            System.Windows.Data.CollectionViewSource.GetDefaultView(
                await ViewModel.GetLookupAsync()),
            columns, 800, 450);
        // Only a confirmed selection that is a RecognitionLookup loads a record, looked up by its
        // Id.
        if (window.ShowDialog() == true &&
            window.selectedItem is RecognitionLookup selected)
            await ViewModel.LoadRecordAsync(selected.Id);
    }

    private async Task OpenMotiveFormAsync()
    {
        var frame = new Frame();
        frame.Navigate(new MotiveFormPage(new MotivoViewModel(), isNew: true, uri),
            UriKind.Relative);

        var tab = new TabItem
        {
            Header = "Nuevo motivo de reconocimiento",
            Content = frame,
            Tag = new TabProperties
            {
                Height = 280,
                Width = 600,
                Path = "Nuevo motivo de reconocimiento"
            }
        };

        var opened = false;
        var host = Window.GetWindow(this);
        if (host is MainWindow mainWindow)
        {
            mainWindow.tabControl.DisengageTab(tab, false);
            opened = true;
        }
        else if (host is SecondaryWindow secondaryWindow)
            opened = await secondaryWindow.tabSecondControl.DisengageTabAsync(
                tab, false);

        // The motive list reloads only when a tab was opened. MainWindow always counts as opened,
        // SecondaryWindow reports its own result, and any other host leaves opened false.
        if (opened) await ViewModel.LoadMotivoList();
    }
    #endregion

    #region Imprimir
    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();

        // Null data means there is nothing to report yet, so the user is asked to save first and
        // nothing is exported or printed.
        if (data == null)
        {
            new CustomMessageBox(
                        MessageType.Info,
                        DialogType.Okay,
                        "Debe guardar el registro antes de generar el reporte"
                    ).ShowDialog();
            return;
        }

        // The CSV is written before printing, under the same name passed as the report's third
        // argument.
        FunctionCsv.ToExportCsv(data, "RecognitionDetailReport");
        ReportLauncher.Print(
            "Rrhh\\Detailed\\RecognitionDetailReport",
            "RecognitionDetail",
            "RecognitionDetailReport",
            ["", "", "", "", "", "*"]
        );
    }
    #endregion
}
