/*
 * Edits a single employee sanction record. The constructor sets up the ribbon, the print event and
 * the standard form behaviour, then assigns the record and opens it in new or edit mode. Link
 * clicks go through Btn_Click to one of four actions: an employee picker, a sanction search, a new
 * sanction-type tab, or typing an employee code. Printing needs report data from the view model,
 * then writes a CSV and launches the report.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.MessageBoxCustom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities.Enums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;

public partial class SanctionsFormPage : Page
{
    /// <summary>
    /// Address supplied by the caller; it is used for this page's ribbon permission check and is
    /// passed on to the sanction-type form.
    /// </summary>
    private readonly string uri;
    /// <summary>
    /// DataContext is cast on every access, so each call below needs it to hold a
    /// SanctionsFormPageViewModel once InitializeComponent returns.
    /// </summary>
    private SanctionsFormPageViewModel ViewModel => (SanctionsFormPageViewModel)DataContext;

    public SanctionsFormPage(NomEmpSancioneViewModel nomEmpSancioneViewModel, bool isNew, string uri)
    {
        InitializeComponent();

        this.uri = uri;
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        // The handler is subscribed before Attach, so a print request raised during setup already
        // reaches PrintDetail.
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Sanción");
        // The record is assigned before Open, so OpenAsync works on the record passed in.
        ViewModel.Sancion = nomEmpSancioneViewModel;

        Open(isNew);
    }

    /// <summary>
    /// Fire-and-forget from the constructor, which returns before OpenAsync finishes; an exception
    /// surfaces on the dispatcher, not in the constructor.
    /// </summary>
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
        // Dispatches on the identity of the clicked control; a sender that matches none of the
        // four does nothing.
        if (sender == empleadoLink)
            await SearchEmployeeAsync();
        else if (sender == notificadoLink)
            ViewModel.SetNotifier(SelectEmployee()?.EmpNom);
        else if (sender == idLink)
            await SearchSanctionAsync();
        else if (sender == tipoSancionLink)
            await OpenSanctionTypeFormAsync();
    }

    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // Passes whatever was typed, or null if the sender is not a TextBox.
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);
    }

    private async Task SearchEmployeeAsync()
    {
        var code = SelectEmployee()?.EmpCod;
        // Unlike the typed path, a cancelled picker leaves the current employee untouched.
        if (code != null)
            await ViewModel.SetEmployeeAsync(code);
    }

    private static NomEmpleadoViewModel SelectEmployee()
    {
        var window = new EmployeeConsultationWindow();
        // ShowDialog returns bool?, so only an explicit true counts; cancelling or closing the
        // window returns null.
        return window.ShowDialog() == true ? window.SelectedEmployee : null;
    }

    private async Task SearchSanctionAsync()
    {
        var columns = new List<GenericColumn>(capacity: 6)
        {
            new("Id", "ID", true),
            new("Codigo", "Codigo", true),
            new("Nombre", "Nombre", true),
            new("TipoSancion", "Tipo", true),
            new("Desde", "Desde", true),
            new("Hasta", "Hasta", true)
        };

        // The lookup rows are wrapped in their default collection view and shown in an 800 by 450
        // search window.
        var window = new GenericSearchWindow("Consulta de Sanciones", System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800, 450);

        // Only a confirmed selection that is a SanctionLookup loads a record, by its Id.
        if (window.ShowDialog() == true
            && window.selectedItem is SanctionLookup selected)
            await ViewModel.LoadRecordAsync(selected.Id);
    }

    private async Task OpenSanctionTypeFormAsync()
    {
        var frame = new Frame();
        // The sanction form's uri is passed on, so the new type form checks permissions against
        // it.
        frame.Navigate(new SanctionsTypeFormPage(new NomTipoSancioneViewModel(), true, uri), UriKind.Relative);

        var tab = new TabItem
        {
            Header = "Nuevo tipo de sanción",
            Content = frame,
            Tag = new TabProperties
            {
                Height = SanctionsTypeFormPage.WindowHeight,
                Width = SanctionsTypeFormPage.WindowWidth,
                Path = "Nuevo tipo de sanción"
            }
        };

        var opened = false;
        if (Window.GetWindow(this) is MainWindow mainWindow)
        {
            // DisengageTab returns nothing here, so reaching it counts as opened.
            mainWindow.tabControl.DisengageTab(tab);
            opened = true;
        }
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            opened = await secondaryWindow.tabSecondControl.DisengageTabAsync(tab);

        // Any other host window opens no tab and skips the type-list reload.
        if (opened)
            await ViewModel.LoadTipoSancionList();
    }

    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();
        // A null result stops here with a message and no export or print.
        if (data is null)
        {
            new CustomMessageBox(MessageType.Information, DialogType.Information, "Debe guardar el registro antes de generar el reporte").ShowDialog();
            return;
        }

        FunctionCsv.ToExportCsv(data, "SanctionDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\SanctionDetailReport", "SanctionDetail", "SanctionDetailReport", new[]
        {
            "",
            "",
            "",
            "",
            "",
            "*"
        });
    }
}
