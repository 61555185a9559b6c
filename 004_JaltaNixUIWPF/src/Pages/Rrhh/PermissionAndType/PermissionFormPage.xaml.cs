/*
 * Code-behind for the employee permission edit form. The constructor wires the ribbon print button
 * and the shared form behaviour to the view model, gives the view model the record and opens it in
 * new or edit mode. Btn_Click sends each lookup link to a modal dialog or a new tab, and pushes
 * the result back into the view model. Printing asks the view model for report data, exports it to
 * CSV and then launches the detail report. The ribbon permission check runs on load against the
 * uri passed in by the list page.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;

namespace JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;

public partial class PermissionFormPage
{
    /// <summary>
    /// The DataContext is cast on every access. A null DataContext gives null, and a DataContext of
    /// any other type throws.
    /// </summary>
    private PermissionFormPageViewModel ViewModel => (PermissionFormPageViewModel)DataContext;
    /// <summary>
    /// This is the uri of the list page that opened this form. It is used for the ribbon permission
    /// check and is handed on to the permission-type form opened from here.
    /// </summary>
    private readonly string uri;

    public PermissionFormPage(NomEmppermisoViewModel nomEmppermisoViewModel, bool isNew, string uri)
    {
        InitializeComponent();

        this.uri = uri;

        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        // The subscription is a lambda, so it is never removed. It lives as long as the view model
        // does.
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Permiso");

        // The record is assigned before Open, so OpenAsync works on this record.
        ViewModel.Permiso = nomEmppermisoViewModel;

        // Open is async void, so the constructor returns before OpenAsync finishes.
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
        // The handler is chosen by the identity of the sender. A sender that matches none of the
        // links does nothing. For autorizaLink, a cancelled dialog passes null to SetAuthorizer.
        if (sender == empleadoLink)
            await SearchEmployeeAsync();
        else if (sender == autorizaLink)
            ViewModel.SetAuthorizer(SelectEmployee()?.EmpNom);
        else if (sender == idLink)
            await SearchPermissionAsync();
        else if (sender == tipoPermisoLink)
            await OpenPermissionTypeFormAsync();
    }

    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // If the sender is not a TextBox, null is passed to the view model.
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private void TimeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        TextBoxHelper.TimeValidation((TextBox)sender, e);
    }

    // ─── Lookup modal helpers ─────────────────────────────────────────────────

    private async Task SearchEmployeeAsync()
    {
        var code = SelectEmployee()?.EmpCod;
        // Unlike the authorizer path, a cancelled selection leaves the employee unchanged.
        if (code != null)
            await ViewModel.SetEmployeeAsync(code);
    }

    private static NomEmpleadoViewModel? SelectEmployee()
    {
        var employeeConsultationWindow = new EmployeeConsultationWindow();
        // ShowDialog returns bool?, and only true counts. Cancelling or closing the window yields
        // null.
        return employeeConsultationWindow.ShowDialog() == true ? employeeConsultationWindow.SelectedEmployee : null;
    }

    private async Task SearchPermissionAsync()
    {
        var columns = new List<GenericColumn>(5)
        {
            new("Id", "ID"),
            new("Codigo", "Codigo"),
            new("Nombre", "Nombre"),
            new("FechaInicio", "Desde"),
            new("FechaFinal", "Regreso")
        };

        // The lookup results are wrapped in their default collection view, which the search window
        // then uses.
        var data = CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync());
        var window = new GenericSearchWindow("Consulta de Permisos", data, columns, 800, 450);
        // Nothing loads unless the dialog returns true and the selected item is a
        // PermissionLookup.
        if (window.ShowDialog() == true && window.selectedItem is PermissionLookup selected)
            await ViewModel.LoadRecordAsync(selected.Id);
    }

    private async Task OpenPermissionTypeFormAsync()
    {
        Frame frame = new();
        // The new form gets this page's uri, so it checks the same ribbon permission as this form.
        frame.Navigate(
            new PermissionTypeFormPage(new NomTippermisoViewModel(), true, uri), UriKind.Relative
        );

        var tab = new TabItem
        {
            Header = "Nuevo tipo de permiso",
            Content = frame,
            Tag = new TabProperties
            {
                Height = 370,
                Width = 600,
                Path = "Nuevo tipo de permiso"
            }
        };

        // Any host window other than MainWindow or SecondaryWindow leaves opened false, so the tab
        // is never shown and the list is not reloaded.
        var opened = false;
        switch (Window.GetWindow(this))
        {
            case MainWindow mainWindow:
                // DisengageTab returns no result here, so the tab is treated as opened.
                mainWindow.tabControl.DisengageTab(tab, false);
                opened = true;
                break;
            case SecondaryWindow secondaryWindow:
                opened = await secondaryWindow.tabSecondControl.DisengageTabAsync(tab, false);
                break;
        }

        // The permission-type list is refreshed only when the tab was opened.
        if (opened)
            await ViewModel.LoadTipoPermisoList();
    }

    // ─── Reporte ──────────────────────────────────────────────────────────────

    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();
        // A null result shows a message that the record must be saved before the report can be
        // generated.
        if (data is null)
        {
            new CustomMessageBox(JaltaNix.Utilities.Enums.MessageType.Information,
                JaltaNix.Utilities.Enums.DialogType.Ok,
                "Debe guardar el registro antes de generar el reporte").ShowDialog();
            return;
        }

        // The CSV is written before ReportLauncher.Print is called.
        data.ToExportCsv("PermissionDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\PermissionDetailReport", "PermissionDetail", "PermissionDetailReport", ["", "", "", "", "", "*"]);
    }
}
