/*
 * Code-behind for a payroll report page that lists self-determination data and exports it in
 * several forms. The constructor points most ribbon buttons at one Btn_Click handler, relabels and
 * re-icons some of them, subscribes to two view-model events and starts an async load. Every
 * handler reads its state by casting DataContext to the page view model, so the page holds no data
 * of its own. Btn_Click picks an action by comparing the sender with known controls. The actions
 * either call view-model methods or turn the view model's lists into Excel, text or "Novedades"
 * exports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh.Reports;
using JaltaNix.Utilities;
using JaltaNix.Utilities.Enums;
using JaltaNix.Utilities.ListModule;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using MahApps.Metro.IconPacks;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Reports
{
    /// <summary>
    /// Interaction logic for ListingSelf_determinationPage.xaml
    /// </summary>
    public partial class ListingSelf_determinationPage : Page
    {
        public ListingSelf_determinationPage()
        {
            // The view-model cast further down relies on the DataContext that the markup supplies
            // during this call, so this call must come first.
            InitializeComponent();

            // These ribbon buttons share Btn_Click, which tells them apart only by reference to
            // the sender.
            customRibbon.BtnProcess.Click += Btn_Click;
            customRibbon.BtnFilter.Click += Btn_Click;

            // The Report button is disabled, while the Txt and PDF buttons are enabled and given
            // new labels: PDF becomes "Novedades" and Txt becomes "Archivo".
            customRibbon.BtnTxt.IsEnabled = true;
            customRibbon.BtnPDF.IsEnabled = true;
            customRibbon.BtnReport.IsEnabled = false;
            
            customRibbon.BtnPDF.Label = "Novedades";
            customRibbon.BtnTxt.Label = "Archivo";

            customRibbon.BtnTxt.Click += Btn_Click;

            customRibbon.BtnExcel.Click += Btn_Click;

            // Despite its name, the CSV button is shown as "Soporte" and runs the support-sheet
            // Excel export.
            customRibbon.BtnCSV.SetIcon(PackIconMaterialKind.FileDownloadOutline, "AppSuccessBrush");
            customRibbon.BtnCSV.Label = "Soporte";
            customRibbon.BtnCSV.Click += Btn_Click;

            customRibbon.BtnPDF.SetIcon(PackIconMaterialKind.FileDocumentEditOutline, "AppInfoBrush");
            customRibbon.BtnPDF.Click += Btn_Click;

            var vm = (ListingSelf_determinationPageViewModel)DataContext;
            // With these subscriptions the view model can make the page show status messages and
            // ask the user a yes/no question.
            vm.Notification += Notification;
            vm.MessageTrueFalse += MessageTrueFalse;

            // LoadData is async void, so the constructor returns before any data has arrived.
            LoadData();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Main data is loaded first and the employee list after it, in sequence, under a wait
        /// cursor that is cleared once both awaits finish.
        /// </summary>
        private async void LoadData()
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            Mouse.OverrideCursor = Cursors.Wait;
            await viewModel.LoadData();
            await viewModel.LoadEmployee();
            Mouse.OverrideCursor = null;
        }

        private void FilterDataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ContainerFromElement walks up from the clicked element to its row. A click on a row
            // that is not selected makes that row the only selection. Clicks outside any row, or
            // on a row that is already selected, leave the selection as it is.
            DataGridRow dgr = ItemsControl.ContainerFromElement(FilterDataGrid, e.OriginalSource as DependencyObject) as DataGridRow;
            if (dgr != null && !dgr.IsSelected)
            {
                FilterDataGrid.SelectedItems.Clear();
                FilterDataGrid.SelectedItem = dgr.Item;
            }
        }

        /// <summary>
        /// Besides the ribbon buttons, this handler also serves the centrolink and empleadolink
        /// hyperlinks, which the constructor does not attach. The first matching branch wins, and
        /// an unknown sender does nothing.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            
            if (sender == centrolink)
                CheckDataContent(sender, viewModel.ListCentroCosto);
            else if (sender == empleadolink)
                SearchEmployee();
            else if (sender == customRibbon.BtnProcess)
            {                
                // The wait cursor covers the whole awaited PrincipalLoad and is reset afterwards.
                Mouse.OverrideCursor = Cursors.Wait;
                await viewModel.PrincipalLoad();
                Mouse.OverrideCursor = null;
            }
            else if (sender == customRibbon.BtnFilter)
                viewModel.VisibilityFilter = !viewModel.VisibilityFilter;
            else if (sender == customRibbon.BtnTxt)
                ExportToTxt();
            else if (sender == customRibbon.BtnExcel)
                ExportToExcelAutoDeterminacion();
            else if (sender == customRibbon.BtnCSV)
                ExportToExcelSoporteAutoDeterminacion();
            else if (sender == customRibbon.BtnPDF)
                ExportToTxtNovedades();
        }

        /// <summary>
        /// Returns at once when the grid has no source or no items. Otherwise it writes the grid to
        /// CSV and launches the report executable from the application folder. That executable
        /// receives the report path, five trimmed SharedData values and the page name twice, and
        /// Process.Start does not wait for it to finish.
        /// </summary>
        private void Print()
        {
            if (FilterDataGrid.ItemsSource == null || FilterDataGrid.ItemsSourceCount < 1) return;
            FunctionCsv.ToExportCsv(FilterDataGrid, "ListingSelf_determinationPage");
            string reportsPath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";

            var startInfo = new System.Diagnostics.ProcessStartInfo(reportsPath);
            startInfo.ArgumentList.Add("Rrhh\\ListingSelf_determinationPageReport");
            startInfo.ArgumentList.Add(SharedData.NombreCompany.Trim());
            startInfo.ArgumentList.Add(SharedData.AddressCompany.Trim());
            startInfo.ArgumentList.Add(SharedData.RNC.Trim());
            startInfo.ArgumentList.Add(SharedData.Tels.Trim());
            startInfo.ArgumentList.Add(SharedData.Nombre.Trim());
            startInfo.ArgumentList.Add("ListingSelf_determinationPage");
            startInfo.ArgumentList.Add("ListingSelf_determinationPage");

            System.Diagnostics.Process.Start(startInfo);
        }

        private void MessageTrueFalse(object sender, EventArgs e)
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            // Asks whether this month's bonus was paid through a payroll. OK stores 'S' and Cancel
            // stores 'N' in BonificacionPagadaNomina.
            viewModel.BonificacionPagadaNomina = new CustomMessageBox(MessageType.QUESTION, DialogType.OKCANCEL, $"EXISTE BONIFICACION PARA ESTE MES, SE PAGARON  A TRAVEZ DE UNA  NOMINA ?").ShowDialog().Value
            ? 'S' : 'N';
        }

        private void CheckDataContent(object sender, List<dataCheckGrid> listDetail)
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            GenericCheckGridWindow checkGridWindow = new GenericCheckGridWindow(listDetail, "Consultas", false);
            // Only a Hyperlink sender named "centrolink" goes on; any other sender returns without
            // showing a window.
            if (sender is not Hyperlink hyperlinkObj) return;
            if (hyperlinkObj.Name == "centrolink")
            {
                checkGridWindow = new GenericCheckGridWindow(listDetail, "Consulta de Centros de Costo", false);
                checkGridWindow.ShowDialog();
                // On OK the view model reloads the chosen context, keyed by the link's name.
                if (checkGridWindow.DialogResult.HasValue && checkGridWindow.DialogResult.Value)
                    viewModel.LoadDataContext(centrolink.Name.ToString());
            }
        }

        private void SearchEmployee()
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            var context = new JaltanixContext();
            var listColum = new List<GenericColumn>()
            {
                new GenericColumn("EmpCod", "Codigo", true),
                new GenericColumn("EmpNom", "Nombre", true),
                new GenericColumn("EmpCargo", "Cargo", true),
                new GenericColumn("EmpEstcivil", "Estado Civil", true),
            };
            // Employees are sorted by code and projected into rows with trimmed name, position and
            // civil status for the search window.
            var list = viewModel.ListEmployee.OrderBy(x => x.EmpCod).Select(emp => new
            {
                Codigo = emp.EmpCod,
                Nombre = emp.EmpNom.Trim(),
                Cargo = emp.EmpCargo.Trim(),
                EstCivil = emp.EmpEstcivil.Trim()
            }).ToList();

            var listCollection = new ListCollectionView(list);

            GenericSearchWindow searchWindow = new GenericSearchWindow("Consulta de Empleados", listCollection, listColum, 800);
            searchWindow.ShowDialog();
            if (searchWindow.DialogResult.HasValue && searchWindow.DialogResult.Value)
            {
                // The chosen code is looked up again in ListEmployee, and that employee's code and
                // name fill the box and label.
                string code = searchWindow.selectedItem.Codigo;
                var detail = viewModel.ListEmployee.FirstOrDefault(x => x.EmpCod == code);
                viewModel.EmpleadoBox = detail.EmpCod;
                viewModel.EmpleadoBlock = detail.EmpNom;
            }
        }

        private void ExportToExcelAutoDeterminacion()
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            // Each DataIR row becomes one dictionary keyed by a display label, and Cast throws if
            // any item is not a DataIR. Money fields use a fixed format of 13 integer digits, a
            // point and 2 decimals, so 1234.5 becomes "0000000001234.50". That value is already 16
            // characters, so PadLeft(16) adds nothing for non-negative values below 10^13.
            if (viewModel.ListadoGeneral.Count() > 0)
            {
                List<Dictionary<string, dynamic>> resultList = viewModel.ListadoGeneral
                .Cast<DataIR>().Select(item => new Dictionary<string, dynamic>
                {
                    { "Clave", item.CLAVE },
                    { "Tipo Documento", item.TIPO_DOCUMENTO },
                    { "Numero Documento", item.NUMERO_DOCUMENTO },
                    { "Nombres", item.NOMBRES },
                    { "Primer Apellido", item.PRIMER_APELLIDO },
                    { "Segundo Apellido", item.SEGUNDO_APELLIDO },
                    { "Sexo", item.SEXO },
                    { "Fecha Nacimiento", item.FECHA_NACIMIENTO },
                    { "Salario Cotizable", item.SALARIO_SS.ToString("0000000000000.00").PadLeft(16, '0') },
                    { "Aporte Voluntario", item.APORTE_VOLUNTARIO.ToString("0000000000000.00").PadLeft(16, '0') },
                    { "Salario ISR", item.SALARIO_ISR.ToString("0000000000000.00").PadLeft(16, '0') },
                    { "Tipo Ingreso", item.tipo_ingreso_detalle },
                    { "Otras Remuneraciones", item.OTRAS_REMUNERACIONES_ISR.ToString("0000000000000.00").PadLeft(16, '0') },
                    { "RNC Cedula", item.RNC_CEDULA },
                    { "Remuneraciones Otros Agentes", item.REMUNERACIONES_OTROS_EMPLEADORES.ToString("0000000000000.00").PadLeft(16, '0') },
                    { "Saldo a Favor del período", item.SALDO_FAVOR.ToString("0000000000000.00").PadLeft(16, '0') },
                    { "Salario Infotep", item.SALARIO_INFOTEP.ToString("0000000000000.00").PadLeft(16, '0') }
                }).ToList();            

                // Nothing is exported when ListadoGeneral is empty.
                FunctionExcel customExcel = new FunctionExcel();
                customExcel.ToExcelResource(resultList);
            }
        }

        /// <summary>
        /// Uses the same rows as the self-determination export but with the support fields, which
        /// are passed through without any formatting.
        /// </summary>
        private void ExportToExcelSoporteAutoDeterminacion()
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            if (viewModel.ListadoGeneral.Count() > 0)
            {
                List<Dictionary<string, dynamic>> resultList = viewModel.ListadoGeneral
                .Cast<DataIR>().Select(item => new Dictionary<string, dynamic>
                {
                    { "Codigo", item.CODIGO_EMPLEADO },
                    { "Nombres", item.NOMBRES },
                    { "Primer Apellido", item.PRIMER_APELLIDO },
                    { "Numero Documento", item.NUMERO_DOCUMENTO },
                    { "Salario Soporte", item.salario_soporte },
                    { "Vacaciones Soporte", item.VAcaciones_soporte },
                    { "Comision Soporte", item.comision_soporte },
                    { "Salario Cotizable", item.salario_cotizable },
                    { "Horas Extras Soporte", item.horas_extras_soporte },
                    { "Incentivo Soporte", item.Incentivo_soporte },
                    { "Bonificacion Soporte", item.bonificacio_soporte },
                    { "Otras Remuneraciones Spporte", item.Otras_remuneraciones_soporte },
                    { "Remuneracion otros agente soporte", item.Remuneacion_otros_agente_soporte },
                    { "Tipo Ingreso Detalle", item.tipo_ingreso_detalle },
                    { "Regalia Soporte", item.Regalia_soporte },
                    { "Preaviso Soporte", item.Preavisa_soporte },
                    { "Cesantia Soporte", item.Cesantia_soporte },
                    { "ISR Soporte", item.Isr_soporte },
                    { "Infotep Soporte", item.Infotep_soporte }
                }).ToList();

                FunctionExcel customExcel = new FunctionExcel();
                customExcel.ToExcelResource(resultList);
            }
        }

        private void ExportToTxt()
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            // Unlike the Excel exports, this one has no empty check; ListRegistro is copied to an
            // array and handed over as it is.
            FunctionCsv.ToExportTxt(viewModel.ListRegistro.ToArray());
        }

        private async void ExportToTxtNovedades()
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;

            // Builds a separate news-sheet view model with employee exclusion off, the selected
            // payroll type's Id, and MonthToList taken from YearFilter.
            NewsSheetReportPageViewModel newsSheetViewModel = new()
            {
                ExcluirEmpleado = false,
                SelectedTiposNomina = viewModel.SelectedTipoNomina.Id,
                MonthToList = viewModel.YearFilter
            };

            await newsSheetViewModel.LoadData();

            // The news-sheet page is created only to reuse its ExportToTxt with this view model as
            // its DataContext, and it is never shown.
            NewsSheetReportPage newsSheetReport = new() { DataContext = newsSheetViewModel };

            newsSheetReport.ExportToTxt();
        }

        private void Page_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing the selection also raises FilterDataGrid_SelectionChanged.
            FilterDataGrid.SelectedItem = null;
        }

        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            if (sender is not TextBox objTextBox) return;
            // The control's Name is passed so the view model can tell which field is being
            // validated.
            if (objTextBox == textBoxCosto)
            {
                // An empty cost-center box returns without validation.
                if (!string.IsNullOrEmpty(textBoxCosto.Text))
                {
                    viewModel.ValidationSearchCode(textBoxCosto.Name.ToString(), textBoxCosto.Text.Trim());
                }
                else return;
            }

            // The employee box is validated even when it is empty.
            if (objTextBox == textBoxEmpleado)
                viewModel.ValidationSearchCode(textBoxEmpleado.Name.ToString(), textBoxEmpleado.Text.Trim());
        }

        private void radio_Checked(object sender, RoutedEventArgs e)
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            // The three cost-center radios validate the "centro" group, and the month and
            // retroactive radios validate the "autoDeterminacion" group.
            if (sender == radioEmp || sender == radioNom || sender == radioAmbos)
                viewModel.ValidationRadios("centro");
            else if (sender == autoMes || sender == autoRetroactivo)
                viewModel.ValidationRadios("autoDeterminacion");
        }

        private void Notification(object? sender, System.EventArgs e)
        {
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            // In normal mode the bar is cleared and shows a success alert with 3 or a warning with
            // 5 as its duration argument. In delete mode only failures are shown, and the bar is
            // not cleared first.
            if (!viewModel.IsDelete)
            {
                msgbar.Clear();
                if (viewModel.Result.Success)
                    msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                else
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
            }
            else
            {
                if (!viewModel.Result.Success)
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
            }
        }

        private void FilterDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Runs on every selection change, including the one from the row preview handler and
            // the clear in Page_MouseDown.
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            viewModel.ConsultasNominaEmp();
        }

        private void infoVolanteDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Every selection change in the voucher grid asks the view model to refresh its
            // voucher query.
            var viewModel = (ListingSelf_determinationPageViewModel)DataContext;
            viewModel.ConsultaVolantePage();
        }
    }
}
