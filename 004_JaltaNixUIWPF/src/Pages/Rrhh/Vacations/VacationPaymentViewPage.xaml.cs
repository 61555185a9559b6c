/*
 * Lists vacation payments and opens them in tabs. The constructor passes the page, ribbon, view
 * model, grid and message bar to StandardListPage.Attach, with OpenForm as the callback for
 * opening a record. Page_Loaded runs the ribbon permission check and keeps the returned frame's
 * source URI in pageUri, which every opened form receives. OpenForm places a frame holding either
 * the new-payment form or the detail form in a tab, inside the main window or a secondary window.
 * The report menu item asks the view model for report data, then exports it to CSV and launches
 * the printed report.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using CommunityToolkit.Mvvm.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

/// <summary>
/// Interaction logic for VacationPaymentViewPage.xaml
/// </summary>
public partial class VacationPaymentViewPage : Page
{
    /// <summary>
    /// Direct cast of DataContext, so the constructor needs the view model to be set once
    /// InitializeComponent has run; a different type throws InvalidCastException.
    /// </summary>
    private VacationPaymentViewPageViewModel ViewModel => (VacationPaymentViewPageViewModel)this.DataContext;
    private const string FallbackUri = "Pages/Rrhh/Vacations/VacationPaymentViewPage.xaml";
    /// <summary>
    /// Starts at the fallback so a form opened before Page_Loaded finishes still gets a URI.
    /// </summary>
    private string pageUri = FallbackUri;
    public VacationPaymentViewPage()
    {
        InitializeComponent();
        // Page_Loaded hides the print button a second time, after the permission check.
        customRibbon.BtnPrint.Visibility = Visibility.Collapsed;
        StandardListPage.Attach(this, customRibbon, ViewModel,
            FilterDataGrid, msgbar,
            OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        Frame frame =  await customRibbon.ValidPermision(this);
        // A null frame or a frame with no Source keeps FallbackUri.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        customRibbon.BtnPrint.Visibility = Visibility.Collapsed;
    }
    private void OpenForm(NomVacacioneViewModel pago, bool isNew)
    {
        Frame frame = new();
        string header;
        TabProperties props;
        // A new payment opens the entry form in a 745-high tab. An existing one opens the detail
        // form in a 700-high tab whose header carries its id, so IdVacaciones 12 gives "Pago de
        // vacaciones 12".
        if (isNew)
        {
            frame.Navigate(new VacationPaymentFormPage(pago, true, pageUri), UriKind.Relative);
            header = "Nuevo pago de vacaciones";
            props = new TabProperties { Height = 745, Width = 1017 };
        }
        else
        {
            frame.Navigate(new VacationPaymentDetailFormPage(pago, pageUri), UriKind.Relative);
            header = $"Pago de vacaciones {pago.IdVacaciones}";
            props = new TabProperties { Height = 700, Width = 1017 };
        }
        // Path is set after the branch so both cases share it.
        props.Path = header;
        var tab = new TabItem { Header = header, Content = frame };
        tab.Tag = props;
        // The main window is tried first and the method returns, so the tab is never also added to
        // a secondary window; in any other window the tab is not shown.
        var mainWindow = Window.GetWindow(this) as MainWindow;
        if (mainWindow != null)
        {
            mainWindow.tabControl.DisengageTab(tab);
            return;
        }
        var secondaryWindow = Window.GetWindow(this) as SecondaryWindow;
        secondaryWindow?.tabSecondControl.AddTab(tab);
    }
    
    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Reacts only when the clicked element's DataContext is a payment row, and opens that
        // row's employee code.
        if (sender is FrameworkElement
            { DataContext: NomVacacioneViewModel item })
            EmployeeActions.OpenEmployee(this, item.EmpCod);
    }
    private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
    {
        var data = await ViewModel.ReportData();
        // A null result is reported to the user as no payment being selected.
        if (data is null)
        {
            new CustomMessageBox(
                JaltaNix.Utilities.Enums.MessageType.Warning,
                JaltaNix.Utilities.Enums.DialogType.OK,
                "Debe seleccionar un pago de vacaciones",
                null, null, null
            ).ShowDialog();
            return;
        }
            
        // The CSV export runs before the print, and both use the same report name.
        JaltaNix.UI.WPF.Utilities.FunctionCsv.ToExportCsv(data, "VacationPaymentDetailReport");
        JaltaNix.UI.WPF.Utilities.ReportLauncher.Print("Rrhh\\Detailed\\VacationPaymentDetailReport", "VacationPaymentDetail", "VacationPaymentDetailReport",
                new[] { "", "", "", "", "", "*"  }
            );
    }
}
