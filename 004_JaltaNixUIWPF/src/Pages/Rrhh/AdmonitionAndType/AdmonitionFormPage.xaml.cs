/*
 * Edits one employee admonition in a tab. The constructor wires the shared ribbon and message bar
 * to the view model, hands it the record and starts loading it. Link buttons open modal lookups
 * for the employee, the notifier and existing admonitions, or a tab for a new admonition type.
 * Print requests raised by the view model come back to PrintDetail, which exports CSV and then
 * launches the report. The caller's uri serves both the ribbon permission check and the nested
 * type form.
 */
namespace JaltaNix.UI.WPF.Pages.Rrhh.AdmonitionAndType;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Pages.Nom.Admonition;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities.Enums;
using JaltaNix.Data.Models;

public partial class AdmonitionFormPage : Page
{
    /// <summary>
    /// Page address from the caller, checked by the ribbon on load and passed to any type form
    /// opened from here.
    /// </summary>
    private readonly string uri;

    /// <summary>
    /// Casts DataContext on every access, so it throws if DataContext holds another view-model
    /// type.
    /// </summary>
    private AdmonitionFormPageViewModel ViewModel => (AdmonitionFormPageViewModel)DataContext;

    //Constructor
    public AdmonitionFormPage(NomEmpAmonestacioneViewModel nomEmpAmonestacioneViewModel, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;

        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        ViewModel.PrintRequested += (_, _) => PrintDetail();
        StandardFormPage.Attach<NomEmpAmonestacione, NomEmpAmonestacioneViewModel>(this, customRibbon, ViewModel, msgbar, "Amonestación");

        // The record is assigned after the ribbon is attached and before Open starts loading it.
        ViewModel.Amonestacion = nomEmpAmonestacioneViewModel;
        Open(isNew);
    }

    // Methods
    private async void Open(bool isNew)
    {
        // The constructor does not wait for this, so the page can appear before OpenAsync
        // finishes.
        await ViewModel.OpenAsync(isNew);
    }
    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Dispatches on which link raised the click. When the dialog is cancelled, the notifier
        // path still calls SetNotifier with null, while the employee path skips the update.
        if (sender == empleadoLink)
            await SearchEmployeeAsync();
        else if (sender == notificadoLink)
            ViewModel.SetNotifier(SelectEmployeeCode());
        else if (sender == idLink)
            await SearchAdmonitionAsync();
        else if (sender == tipoAmonestacionLink)
            await OpenAdmonitionTypeFormAsync();
    }

    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
        => await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);

    private async Task SearchEmployeeAsync()
    {
        var code = SelectEmployeeCode();
        if (code != null)
            await ViewModel.SetEmployeeAsync(code);
    }

    private static string? SelectEmployeeCode()
    {
        var window = new EmployeeConsultationWindow();
        // Null when the dialog is cancelled or no employee is selected.
        return window.ShowDialog() == true ? window.SelectedEmployee?.EmpCod : null;
    }

    private async Task SearchAdmonitionAsync()
    {
        // Each column pairs a lookup property name with its header text.
        List<GenericColumn> columns =
        [
            new GenericColumn("Id", "ID", IsVisible: true),
            new GenericColumn("Codigo", "Codigo", IsVisible: true),
            new GenericColumn("Nombre", "Nombre", IsVisible: true),
            new GenericColumn("TipoAmonestacion", "Tipo", IsVisible: true),
            new GenericColumn("Fecha", "Fecha", IsVisible: true)
        ];

        var lookup = await ViewModel.GetLookupAsync();
        var window = new GenericSearchWindow("Consulta de Amonestaciones", System.Windows.Data.CollectionViewSource.GetDefaultView(lookup), columns, width: 800, height: 450);

        // Loads only when the dialog is confirmed and the selection is an AdmonitionLookup.
        if (window.ShowDialog() == true && window.selectedItem is AdmonitionLookup selected)
            await ViewModel.LoadRecordAsync(selected.Id);
    }

    private async Task OpenAdmonitionTypeFormAsync()
    {
        var frame = new Frame();
        frame.Navigate(new AdmonitionTypeFormPage(new NomTipoAmonestacionViewModel(), true, uri), UriKind.Relative);
        var tab = new TabItem
        {
            Header = "Nuevo tipo de amonestación",
            Content = frame,
            Tag = new TabProperties { Height = 370, Width = 600, Path = "Nuevo tipo de amonestación" }
        };

        // A MainWindow host counts as opened at once and a SecondaryWindow reports its own result.
        // Any other host leaves the tab unshown and the list unchanged.
        var opened = false;
        if (System.Windows.Window.GetWindow(this) is MainWindow mainWindow)
        {
            mainWindow.tabControl.DisengageTab(tab);
            opened = true;
        }
        else if (System.Windows.Window.GetWindow(this) is SecondaryWindow secondaryWindow)
        {
            opened = await secondaryWindow.tabSecondControl.DisengageTabAsync(tab);
        }

        if (opened)
            await ViewModel.LoadTipoAmonestacionList();
    }

    //  Reporte
    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();
        // Null data means the record is not saved, per the warning, so nothing is exported or
        // printed.
        if (data == null)
        {
            _ = new CustomMessageBox(MessageType.Warning, DialogType.Ok, "Debe guardar el registro antes de generar el reporte").ShowDialog();
            return;
        }

        FunctionCsv.ToExportCsv(data, "AdmonitionDetailReport");
        ReportLauncher.Print("Rrhh\\Detailed\\AdmonitionDetailReport", "AdmonitionDetail", "AdmonitionDetailReport", "", "", "", "", "", "*");
    }
}
