/*
 * Lists recognitions, linking each row to its motive and employee, and opens records in a
 * RecognitionFormPage tab. The page uri resolved on load goes to every form for its permission
 * check. A report menu item exports and prints whatever data the view model returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;

namespace JaltaNix.UI.WPF.Pages.Rrhh.RecognitionAndType;

public partial class RecognitionViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/RecognitionAndType/RecognitionViewPage.xaml";
    /// <summary>
    /// prd por defecto
    /// </summary>
    private string pageUri = "Pages/Rrhh/RecognitionAndType/RecognitionViewPage.xaml";
    private RecognitionViewPageViewModel ViewModel => (RecognitionViewPageViewModel)DataContext;

    public RecognitionViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Data.Models.Reconocimiento, ReconocimientoViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        // The selectors cast each row to ReconocimientoViewModel, so a row of another type throws.
        // A motive whose navigation is not loaded gives a null description.
        TypeLinks.Attach(this, FilterDataGrid,
            TypeLinks.RecognitionMotive(
                item => ((ReconocimientoViewModel)item).IdMotivo,
                item => ((ReconocimientoViewModel)item).IdMotivoNavigation?.Descripcion));
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // If ValidPermision yields no frame, or the frame has no Source, pageUri takes
        // FallbackUri.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(ReconocimientoViewModel reconocimiento, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new RecognitionFormPage(reconocimiento, isNew, pageUri), UriKind.Relative);
        // For example, an existing record with Id 7 gets the header "Reconocimiento 7". The 500 by
        // 940 form size is stored in the tab's TabProperties.
        var header = isNew ? "Nuevo reconocimiento" : $"Reconocimiento {reconocimiento.Id}";
        var tab = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties { Height = 500, Width = 940, Path = header }
        };

        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tab, false);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab, false);
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Matches only when the clicked element's DataContext is a row's ReconocimientoViewModel;
        // any other click is ignored.
        if (sender is FrameworkElement { DataContext: ReconocimientoViewModel item })
            EmployeeActions.OpenEmployee(this, item.EmpCod);
    }

    #region Imprimir
    private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
    {
        var data = await ViewModel.ReportData();
        // Null data is reported to the user as a missing selection, and nothing is exported or
        // printed.
        if (data == null)
        {
            new CustomMessageBox(
                    MessageType.Info,
                    DialogType.Okay,
                    "Debe seleccionar un reconocimiento"
                ).ShowDialog();
            return;
        }

        // Follows the same export-then-print sequence as the form page's PrintDetail, with the
        // same report path, names and arguments.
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
