/*
 * Code-behind for a WPF page that lists an employee's payroll and HR records ("novedades") and
 * launches forms to add new ones. Every handler reads the same EmployeeNewsReportPageViewModel
 * from DataContext, and all state lives there. The constructor routes five ribbon buttons into one
 * dispatcher and subscribes to the view model's Notification event. The dispatcher runs the
 * employee lookup, reload, filter toggle, CSV or Excel export, or printing through an external
 * report executable. The "new record" buttons open the matching form in a tab of whichever window
 * hosts this page.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.Pages.Nom.OtherDiscount;
using JaltaNix.UI.WPF.Pages.Nom.OtherIncome;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.WPF.Pages.Nom.Commission;
using JaltaNix.UI.WPF.Pages.Rrhh.Absence;
using JaltaNix.UI.WPF.Pages.ATT.CompensationAdjustment;
using JaltaNix.UI.WPF.Pages.Rrhh.Bonus;
using JaltaNix.UI.WPF.Pages.Nom.SalaryAdvance;
using JaltaNix.UI.WPF.Pages.Rrhh.Vacations;
using JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.PermissionAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.AdmonitionAndType;
using JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;

namespace JaltaNix.UI.WPF.Pages.Nom.Reportes
{
    public partial class EmployeeNewsReportPage : Page
    {
        public EmployeeNewsReportPage()
        {
            // InitializeComponent must run before the ribbon buttons and DataContext are touched.
            // The cast below assumes the markup has already set DataContext to the view model; if
            // DataContext is null, the event subscription throws.
            InitializeComponent();
            ((Button)this.customRibbon.BtnProcess).Click += new RoutedEventHandler(this.Btn_Click);
            ((Button)this.customRibbon.BtnFilter).Click += new RoutedEventHandler(this.Btn_Click);
            ((Button)this.customRibbon.BtnExcel).Click += new RoutedEventHandler(this.Btn_Click);
            ((Button)this.customRibbon.BtnReport).Click += new RoutedEventHandler(this.Btn_Click);
            ((Button)this.customRibbon.BtnCSV).Click += new RoutedEventHandler(this.Btn_Click);
            // PDF and Txt are hidden because Btn_Click has no branch for them.
            this.customRibbon.BtnPDF.Visibility = Visibility.Collapsed;
            this.customRibbon.BtnTxt.Visibility = Visibility.Collapsed;
            // The message bar is refreshed from the view model's Result each time Notification
            // fires.
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            viewModel.Notification += new EventHandler<EventArgs>(this.Notification);
            // LoadData is async void, so the constructor returns before the payroll types finish
            // loading.
            LoadData();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Shows the wait cursor while the view model loads its payroll types, then restores the
        /// default cursor.
        /// </summary>
        private async void LoadData()
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            Mouse.OverrideCursor = Cursors.Wait;
            await viewModel.LoadTipoNomina();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Single click handler that dispatches by comparing sender against known controls by
        /// reference. A sender that matches none of them does nothing.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            if (sender == this.empleadolink)
                await SearchEmployee();
            else if (sender == this.customRibbon.BtnProcess)
            {
                // The wait cursor is only reset after the awaited load completes.
                Mouse.OverrideCursor = Cursors.Wait;
                await viewModel.LoadData();
                Mouse.OverrideCursor = null;
            }
            else if (sender == this.customRibbon.BtnFilter)
                viewModel.VisibilityFilter = !viewModel.VisibilityFilter;
            else if (sender == this.customRibbon.BtnExcel)
                ExportToExcel();
            else if (sender == this.customRibbon.BtnCSV)
                FunctionCsv.ToExportCsv(this.FilterDataGrid);
            else if (sender == this.customRibbon.BtnReport)
                Print();
        }

        /// <summary>
        /// Builds the printed report through a separate executable in the application folder. When
        /// GetFilter returns null, it shows a "no records" message instead; only null is checked
        /// here. Otherwise the filtered data is first written as a CSV named EmployeeNewsReport,
        /// and then the process starts with an ordered argument list. The list holds the report
        /// path, the trimmed company name, address, RNC and phones, the trimmed SharedData.Nombre,
        /// and two fixed names.
        /// </summary>
        private void Print()
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            var data = viewModel.GetFilter();
            if (data == null)
            {
                MessageBox.Show("No hay registros para mostrar", "Reporte", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The CSV is written before the process starts. Its name matches the last argument
            // passed below.
            FunctionCsv.ToExportCsv(data, "EmployeeNewsReport");
            string path = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
            // ArgumentList quotes each entry separately, so values containing spaces, such as the
            // company address, stay single arguments.
            var startInfo = new ProcessStartInfo(path);
            startInfo.ArgumentList.Add("Nom\\EmployeeNewsReport");
            startInfo.ArgumentList.Add(SharedData.NombreCompany.Trim());
            startInfo.ArgumentList.Add(SharedData.AddressCompany.Trim());
            startInfo.ArgumentList.Add(SharedData.RNC.Trim());
            startInfo.ArgumentList.Add(SharedData.Tels.Trim());
            startInfo.ArgumentList.Add(SharedData.Nombre.Trim());
            startInfo.ArgumentList.Add("EmployeeNews");
            startInfo.ArgumentList.Add("EmployeeNewsReport");
            Process.Start(startInfo);
        }

        /// <summary>
        /// Opens the employee lookup dialog modally. It continues only when ShowDialog returns true
        /// (null counts as false via GetValueOrDefault) and an employee was actually selected. It
        /// then stores the employee object, its code, and its trimmed name in the view model, and
        /// reloads the records for that employee.
        /// </summary>
        private async Task SearchEmployee()
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            EmployeeConsultationWindow window = new EmployeeConsultationWindow();
            if (window.ShowDialog().GetValueOrDefault())
            {
                NomEmpleadoViewModel? selectedEmployee = window.SelectedEmployee;
                if (selectedEmployee == null)
                    return;
                viewModel.EmpleadoView = selectedEmployee;
                viewModel.EmpleadoBox = selectedEmployee.EmpCod;
                viewModel.EmpleadoBlock = selectedEmployee.EmpNom.Trim();
                Mouse.OverrideCursor = Cursors.Wait;
                await viewModel.LoadData();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Exports the view model's FilteredNovedades, not the grid. An empty list returns silently
        /// with no message. Each row becomes a dictionary with five keys in a fixed order: Fecha,
        /// Concepto, Tipo, Monto, Estado. For example, three filtered rows produce a list of three
        /// dictionaries.
        /// </summary>
        private void ExportToExcel()
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            if (viewModel.FilteredNovedades.Count == 0)
                return;
            var list = viewModel.FilteredNovedades.Select(item => new Dictionary<string, object>
            {
                { "Fecha", item.Fecha },
                { "Concepto", item.Concepto },
                { "Tipo", item.Tipo },
                { "Monto", item.Monto },
                { "Estado", item.Estado }
            }).ToList();
            FunctionExcel functionExcel = new FunctionExcel();
            functionExcel.ToExcelResource(list);
        }

        /// <summary>
        /// Uses the grid's SelectedItem rather than the element under the mouse. If nothing is
        /// selected, or the item is not a NovedadRowViewModel, the pattern match fails and nothing
        /// happens.
        /// </summary>
        private void FilterDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            var selected = this.FilterDataGrid.SelectedItem;
            if (selected is NovedadRowViewModel row)
            {
                viewModel.ShowDetail(row);
            }
        }

        /// <summary>
        /// Only flips the view model flag; the bound markup reacts to it.
        /// </summary>
        void CloseDrawer_Click(object sender, RoutedEventArgs e)
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            viewModel.IsDrawerOpen = false;
        }

        /// <summary>
        /// Opens the form for a new record of the kind named by the clicked button. empCod is null
        /// when no employee has been chosen, and the forms are still opened with that null code.
        /// Most forms receive a new view model pre-filled with the employee code and
        /// SharedData.CiaCodigo, plus true and a page path. The height and width go into the tab's
        /// TabProperties.
        /// </summary>
        private void NuevaNovedad_Click(object sender, RoutedEventArgs e)
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            string empCod = viewModel.EmpleadoView?.EmpCod;
            // Sender must be a Button, otherwise the cast throws. Names not listed below fall
            // through and open nothing.
            switch (((FrameworkElement)(Button)sender).Name)
            {
                case "btnIngreso":
                    OpenTab("Otros ingresos", new NewOtherIncomeFormPage(empCod, 0, 0), height: 900, width: 1100);
                    break;
                case "btnDescuento":
                    OpenTab("Otros descuentos", new NewOtherDiscountFormPage(empCod, 0, 0), height: 900, width: 1100);
                    break;
                case "btnComision":
                    OpenTab("Nueva Comisión", new CommissionFormPage(new ComisioneViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Nom/Commission/CommissionViewPage.xaml"), height: 400, width: 500);
                    break;
                case "btnAusencia":
                    OpenTab("Nueva Ausencia", new AbsenceFormPage(new NomEmpAusenciaViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Rrhh/Absence/AbsenceViewPage.xaml"), height: 700, width: 755);
                    break;
                case "btnHorasExtra":
                    OpenTab("Nuevas Horas Extra", new CompensationAdjustmentFormPage(empCod), height: 680, width: 1020);
                    break;
                case "btnBonificacion":
                    // Unlike the other cases, the bonus form is created without the employee code.
                    OpenTab("Bonificaciones", new BonusFormPage(), height: 850, width: 900);
                    break;
                case "btnPrestamo":
                    OpenTab("Nuevo Préstamo", new SalaryAdvanceFormPage(new NomPrestamoViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml"), height: 600, width: 700);
                    break;
                case "btnVacacion":
                    OpenTab("Nueva Solicitud de Vacaciones", new VacationRequestFormPage(new NomSolicitudVacacioneViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Rrhh/Vacations/VacationRequestViewPage.xaml"), height: 600, width: 700);
                    break;
                case "btnLicencia":
                    OpenTab("Nueva Licencia Médica", new MedicalLicenseFormPage(new NomLicenciasMedicaViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseViewPage.xaml"), height: 750, width: 900);
                    break;
                case "btnPermiso":
                    OpenTab("Nuevo Permiso", new PermissionFormPage(new NomEmppermisoViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Rrhh/PermissionAndType/PermissionViewPage.xaml"), height: 600, width: 700);
                    break;
                case "btnAmonestacion":
                    OpenTab("Nueva Amonestación", new AdmonitionFormPage(new NomEmpAmonestacioneViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Rrhh/AdmonitionAndType/AdmonitionViewPage.xaml"), height: 600, width: 700);
                    break;
                case "btnSancion":
                    OpenTab("Nueva Sanción", new SanctionsFormPage(new NomEmpSancioneViewModel { EmpCod = empCod, CiaCodigo = SharedData.CiaCodigo }, true, "Pages/Rrhh/SanctionsAndType/SanctionsViewPage.xaml"), height: 600, width: 700);
                    break;
            }
        }

        /// <summary>
        /// Wraps the page in a new Frame inside a TabItem whose Tag carries the requested size. The
        /// tab is handed to the tab control of the window hosting this page. MainWindow is tried
        /// first, then SecondaryWindow. If the page sits in neither, the tab is created but never
        /// shown.
        /// </summary>
        private void OpenTab(string header, System.Windows.Controls.Page page, int height, int width)
        {
            var frame = new Frame();
            frame.Navigate(page, UriKind.Relative);
            var tabItem = new TabItem
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties { Height = height, Width = width }
            };
            MainWindow window = Window.GetWindow(this) as MainWindow;
            if (window != null)
            {
                window.tabControl.DisengageTab(tabItem, false);
                return;
            }
            SecondaryWindow window1 = Window.GetWindow(this) as SecondaryWindow;
            if (window1 == null)
                return;
            window1.tabSecondControl.DisengageTab(tabItem, false);
        }

        /// <summary>
        /// Clears the message bar on every notification. A warning is shown only when
        /// Result.Success is false, passing Result.Message and 5 to SetWarningAlert; a successful
        /// result just leaves the bar empty.
        /// </summary>
        private void Notification(object sender, EventArgs e)
        {
            EmployeeNewsReportPageViewModel viewModel = (EmployeeNewsReportPageViewModel)this.DataContext;
            this.msgbar.Clear();
            if (!viewModel.Result.Success)
                this.msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }
    }
}
