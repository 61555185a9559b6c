/*
 * Lists vacation requests and opens each one in its own tab. The constructor hands the grid,
 * ribbon, message bar, view model and OpenForm to StandardListPage.Attach. Page_Loaded awaits the
 * ribbon's permission check and records the hosting frame's URI in pageUri, which OpenForm passes
 * to every form page it opens. Row clicks open the employee, and the report menu exports the
 * selected request to CSV and prints it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations
{
    /// <summary>
    /// Interaction logic for VacationRequestViewPage.xaml
    /// </summary>
    public partial class VacationRequestViewPage : Page
    {
        /// <summary>
        /// Used until Page_Loaded resolves a frame, and kept if no frame or source is found.
        /// </summary>
        private const string FallbackUri = "Pages/Rrhh/Vacations/VacationRequestViewPage.xaml";

        /// <summary>
        /// Hard cast: a DataContext of another type throws here, and a null DataContext yields
        /// null.
        /// </summary>
        private VacationRequestViewPageViewModel ViewModel =>
           (VacationRequestViewPageViewModel)this.DataContext;
        /// <summary>
        /// A form opened before Page_Loaded finishes receives the fallback rather than the frame's
        /// URI.
        /// </summary>
        private string pageUri = FallbackUri;

        public VacationRequestViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach<NomSolicitudVacacione, NomSolicitudVacacioneViewModel>(this, customRibbon, ViewModel, this.FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            // A null frame or a frame without a Source leaves the fallback in place.
            pageUri = frame?.Source?.OriginalString ?? FallbackUri; 
        }

        private void OpenForm(NomSolicitudVacacioneViewModel solicitud, bool isNew)
        {
            var frame = new Frame();
            frame.Navigate(new VacationRequestFormPage(solicitud,isNew,pageUri), UriKind.Relative);

            // The title also becomes the tab's Path; for example, an existing request with id 15
            // gets "Solicitud de vacaciones 15".
            string title  = isNew ? "Nueva solicitud de vacaciones" : $"Solicitud de vacaciones {solicitud.SolVacaId}";
            var tabItem = new TabItem
            {
                Header = title,
                Content = frame,
                Tag = new TabProperties { Height = 470, Width = 940, Path = title } 
            };

            // If the page is hosted in neither window type, the tab is built but never shown.
            if (Window.GetWindow(this) is MainWindow mainWindow)
                mainWindow.tabControl.DisengageTab(tabItem);
            else if(Window.GetWindow(this) is SecondaryWindow secondaryWindow)
                secondaryWindow.tabSecondControl.AddTab(tabItem);
        }

        private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
        {
            // Clicks on elements bound to anything other than a request are ignored.
            if (sender is FrameworkElement element && element.DataContext is NomSolicitudVacacioneViewModel incurrence)
                EmployeeActions.OpenEmployee(this, incurrence.EmpCod);
        }

        private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
        {
            var table = await ViewModel.ReportData();

            // A null table means no request is selected, so nothing is exported or printed.
            if (table == null)
            {
                new CustomMessageBox(MessageType.Info, DialogType.OkOnly, "Debe seleccionar una solicitud").ShowDialog();
                return;
            }

            FunctionCsv.ToExportCsv(table, "VacationRequestDetailReport");
            ReportLauncher.Print(@"Rrhh\Detailed\VacationRequestDetailReport", "VacationRequestDetail", "VacationRequestDetailReport", new[] { "", "", "", "", "", "*" });
        }

    }
}
