/*
 * Shows one vacation request and lets the user approve or decline it. The constructor adds approve
 * and decline buttons to the ribbon, bound to the view model's commands. It then subscribes
 * printing to the view model's PrintRequested event, attaches the shared form behaviour, assigns
 * the request and opens it. On load, the permission check runs first, and the new buttons then
 * take the edit button's visibility. Other records come in through a search dialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using MahApps.Metro.IconPacks;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

public partial class AuthorizeVacationRequestFormPage : Page
{
    /// <summary>
    /// Casts DataContext on every access, so the constructor only works if DataContext already
    /// holds this view-model type after InitializeComponent.
    /// </summary>
    private AuthorizeVacationRequestFormPageViewModel ViewModel => (AuthorizeVacationRequestFormPageViewModel)DataContext;

    private readonly string uri;
    private readonly NavButton aprobarBtn;
    private readonly NavButton declinarBtn;

    public AuthorizeVacationRequestFormPage(NomSolicitudVacacioneViewModel solicitud, string uri)
    {
        InitializeComponent();
        this.uri = uri;

        // Kept in fields so Page_Loaded can adjust their visibility later.
        aprobarBtn = StateButton("Aprobar", "Aprobar solicitud", PackIconMaterialKind.Check, "AppSuccessBrush", "AprobarCommand");
        declinarBtn = StateButton("Declinar", "Declinar solicitud", PackIconMaterialKind.Close, "AppErrorBrush", "DeclinarCommand");
        customRibbon.GrupoArchivo.Children.Add(aprobarBtn);
        customRibbon.GrupoArchivo.Children.Add(declinarBtn);
        customRibbon.BtnPrint.Visibility = Visibility.Visible;
        ViewModel.PrintRequested += (_, _) => PrintDetail();

        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Autorización de vacaciones");

        // Assigned after Attach and before Open starts OpenAsync.
        ViewModel.Solicitud = solicitud;
        Open();
    }

    private static NavButton StateButton(string label, string toolTip, PackIconMaterialKind kind, string brushKey, string commandPath)
    {
        var icon = new PackIconMaterial { Kind = kind, Width = 20, Height = 20, HorizontalAlignment = HorizontalAlignment.Center };
        icon.SetResourceReference(Control.ForegroundProperty, brushKey);

        var button = new NavButton { Label = label, ToolTip = toolTip, Content = icon };
        // The path resolves against the DataContext the button inherits once it sits in the
        // ribbon, so the commands come from the view model.
        button.SetBinding(Button.CommandProperty, new System.Windows.Data.Binding(commandPath));
        return button;
    }

    /// <summary>
    /// An async void call, so the constructor returns without waiting for OpenAsync to finish.
    /// </summary>
    private async void Open() => await ViewModel.OpenAsync(false);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
        customRibbon.btnNew.Visibility = Visibility.Collapsed;
        // Runs after the awaited permission check, so both buttons copy whatever visibility the
        // edit button has by then.
        aprobarBtn.Visibility = customRibbon.btnEdit.Visibility;
        declinarBtn.Visibility = customRibbon.btnEdit.Visibility;
    }

    private async void IdLink_Click(object sender, RoutedEventArgs e)
    {
        var columns = new List<GenericColumn>
        {
            new("Id", "ID", true),
            new("Fecha", "Fecha", true),
            new("Nombre", "Nombre", true),
            new("Año", "Año", true),
            new("Estado", "Estado", true)
        };

        var window = new GenericSearchWindow(
            "Consulta de Autorización de Vacaciones",
            System.Windows.Data.CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()),
            columns, 800, 450);
        // Cancelling the dialog, or selecting an item that is not a VacationRequestLookup, leaves
        // the current record unchanged.
        if (window.ShowDialog() == true && window.selectedItem is VacationRequestLookup selected)
            await ViewModel.LoadRecordAsync(selected.Id);
    }

    private async void PrintDetail()
    {
        var data = await ViewModel.ReportData();
        // A null result shows the save-first warning and returns before any CSV export or report
        // launch.
        if (data is null)
        {
            var alert = new CustomMessageBox(MessageType.Warning, DialogType.Alert, "Debe guardar el registro antes de generar el reporte", null, null, null);
            alert.ShowDialog();
            return;
        }

        FunctionCsv.ToExportCsv(data, "VacationRequestDetailReport");
        ReportLauncher.Print(@"Rrhh\Detailed\VacationRequestDetailReport", "VacationRequestDetail", "VacationRequestDetailReport", ["", "", "", "", "", "*"]);
    }
}
