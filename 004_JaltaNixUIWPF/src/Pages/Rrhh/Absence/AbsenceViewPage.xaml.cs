/*
 * Lists absence records in a filtered grid and opens each record's form in a new tab. The
 * constructor hands the ribbon, view model, grid, message bar and OpenForm to the shared list-page
 * helper, and adds links on the absence type column. Page_Loaded replaces the fallback path with
 * the page's real navigation source, and OpenForm passes that path to every form it opens. The
 * report item exports a CSV and then launches a printed report.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using AlertBarWpf;
using CustomControls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Absence
{
    public partial class AbsenceViewPage : Page
    {
        // Sólo se usa si no se puede determinar la ruta real en execución.
        private const string FallbackUri = "Pages/Rrhh/Absence/AbsenceViewPage.xaml";

        /// <summary>
        /// The cast runs on every access: it throws if DataContext holds another type, and returns
        /// null if DataContext is unset.
        /// </summary>
        private AbsenceViewPageViewModel ViewModel => (AbsenceViewPageViewModel)DataContext;
        private string pageUri = FallbackUri;

        public AbsenceViewPage()
        {
            InitializeComponent();

            // This runs after InitializeComponent because it needs the named controls from the
            // XAML.
            StandardListPage.Attach<NomEmpAusencia, NomEmpAusenciaViewModel>(
                this,
                customRibbon,
                ViewModel,
                FilterDataGrid,
                msgbar,
                OpenForm);

            // The name selector uses ?. so a row whose type navigation is not loaded gives a null
            // name instead of throwing.
            TypeLinks.Attach(
                this,
                FilterDataGrid,
                TypeLinks.AbsenceType(item => ((NomEmpAusenciaViewModel)item).IdTipoAusencia,
                                      item => ((NomEmpAusenciaViewModel)item).IdTipoAusenciaNavigation?.TipoAusNombre));
        }

        // Se lee la ruta real en lugar de una constante.
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            // If the returned frame or its Source is null, the path stays at the fallback.
            pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        }

        private void OpenForm(NomEmpAusenciaViewModel ausencia, bool isNew)
        {
            Frame frame = new Frame();
            frame.Navigate(new AbsenceFormPage(ausencia, isNew, pageUri), UriKind.Relative);

            // For example, an absence with IdAusencia 15 gets the header "Ausencia 15". The header
            // is also reused as the tab Path.
            string header = isNew ? "Nueva ausencia" : $"Ausencia {ausencia.IdAusencia}";
            TabItem nuevaPestaña = new TabItem
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties { Height = 560, Width = 930, Path = header }
            };

            // If the host window is neither a MainWindow nor a SecondaryWindow, the tab is built
            // but never shown.
            if (Window.GetWindow(this) is MainWindow mainWindow)
                mainWindow.tabControl.DisengageTab(nuevaPestaña);
            else if (Window.GetWindow(this) is SecondaryWindow ventanaSecundaria)
                ventanaSecundaria.tabSecondControl.AddTab(nuevaPestaña);
        }

        private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
        {
            // Only clicks on elements bound to an absence row open the employee.
            if (sender is FrameworkElement btn &&
                btn.DataContext is NomEmpAusenciaViewModel row)
            {
                EmployeeActions.OpenEmployee(this, row.EmpCod);
            }
        }
        private async void MenuItem_ReportClick(object sender, RoutedEventArgs e)
        {
            DataTable dt = await ViewModel.ReportData();

            // A null table counts as no selection: a modal warning is shown and nothing is
            // exported or printed.
            if (dt == null)
            {
                CustomMessageBox box = new(MessageType.Warning, DialogType.Ok, "Debe seleccionar una ausencia");
                box.ShowDialog();
                return;
            }

            // Exportar CSV
            FunctionCsv.ToExportCsv(dt, "AbsenceDetailReport");
            ReportLauncher.Print(@"Rrhh\Detailed\AbsenceDetailReport", "AbsenceDetail", "AbsenceDetailReport", new[] { "", "", "", "", "", "*" });
        }
    }
}
