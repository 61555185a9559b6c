/*
 * Code-behind for a WPF report page that looks up employees and income or discount concepts, then
 * produces a report. Every method reads the same EmployeeConceptPageViewModel from DataContext, so
 * the page and the view model share all selection and list state. The constructor hides unused
 * ribbon controls, subscribes to the view model's Notification event and starts loading the lists.
 * Btn_Click routes each click by comparing the sender: the process button loads the records and
 * prints, and the two links open search dialogs whose choices are written back to the view model.
 * Printing exports a CSV and then starts a separate report executable.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.Reportes
{
    /// <summary>
    /// Interaction logic for EmployeeConcept.xaml
    /// </summary>
    public partial class EmployeeConcept : Page
    {
        public EmployeeConcept()
        {
            // This must run before the ribbon is touched or DataContext is cast, because both come
            // from the markup loaded here.
            this.InitializeComponent();
            // Btn_Click tells its senders apart by reference, so this button goes to the
            // LoadRecord and Print branch.
            this.customRibbon.BtnProcess.Click += Btn_Click;

            // Ocultar botones de cabecera
            this.customRibbon.GrupoArchivo.Visibility = Visibility.Collapsed;
            this.customRibbon.BtnFilter.Visibility = Visibility.Collapsed;

            EmployeeConceptPageViewModel vm = (EmployeeConceptPageViewModel)this.DataContext;
            // Subscribing before LoadData starts lets failures reported during the initial loads
            // reach the message bar.
            vm.Notification += Notification;
            // LoadData is async void, so the constructor returns while the lists are still
            // loading.
            LoadData();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region Load
        async private void LoadData()
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;
            // The wait cursor overrides the cursor for the whole application until it is reset to
            // null after the last load.
            Mouse.OverrideCursor = Cursors.Wait;
            await viewModel.LoadEmployee();
            // The loads run one after another: employees first, then the nomina list, then the
            // check list, which is not awaited.
            await viewModel.LoadNominaList();
            viewModel.LoadCheckList();
            Mouse.OverrideCursor = null;
        }
        #endregion Load

        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            // A sender that matches none of the three controls falls through and does nothing.
            if(sender == this.customRibbon.BtnProcess)
            {
                // LoadRecord is awaited so that GetFilter inside Print reads the records it has
                // just loaded.
                await viewModel.LoadRecord();
                Print();
            }
            else if(sender == this.empleadoLink)
            {
                SearchEmployee();
            }
            else if(sender == this.TipoConceptoLink)
            {
                // When SelectedTipoCheck is true the income types are searched; otherwise the
                // discount types are searched.
                if(viewModel.SelectedTipoCheck)
                    SearchIncome();
                else
                    SearchDiscount();
            }
        }

        #region Search
        private void SearchEmployee()
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            JaltanixContext _context = new JaltanixContext();
            List<GenericColumn> columns = new List<GenericColumn>
            {
                new GenericColumn("EmpCod", "Codigo", true),
                new GenericColumn("EmpNom", "Nombre", true),
                new GenericColumn("EmpCargo", "Cargo", true)
            };

            // Only employees of the company in SharedData.CiaCodigo are listed, sorted by code,
            // with name and position trimmed for display.
            var items = (viewModel.NomEmpleadosList)
                        .OrderBy(x => x.EmpCod)
                        .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                        .Select(emp => new
                        {
                            Codigo = emp.EmpCod,
                            Nombre = emp.EmpNom.Trim(),
                            Cargo = emp.EmpCargo.Trim()
                        }).ToList();
            var itemsCollectionView = new ListCollectionView(items);

            var genericSearchWindow = new GenericSearchWindow("Consulta de Empleados", itemsCollectionView, columns, 800d, 450d);
            genericSearchWindow.ShowDialog();

            // DialogResult is nullable, so only an explicit true counts as a selection; closing or
            // cancelling leaves the view model unchanged.
            if (genericSearchWindow.DialogResult.HasValue && genericSearchWindow.DialogResult.Value)
            {
                string code = genericSearchWindow.selectedItem.Codigo;
                // The chosen code is looked up again in the full employee list to get the view
                // model object rather than the anonymous display row.
                NomEmpleadoViewModel employee = viewModel.NomEmpleadosList.FirstOrDefault(x => x.EmpCod == code);
                // The code box, the trimmed name label and the selected employee object are set
                // together so they stay consistent.
                viewModel.EmpleadoBox = employee.EmpCod;
                viewModel.EmpleadoBlock = employee.EmpNom.Trim();
                viewModel.NomEmpleadoView = employee;
            }
        }

        private void Print()
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            // A null table means there is nothing to report and leads to the error message below.
            DataTable dat = viewModel.GetFilter();
            if (dat != null)
            {
                #region Exportar CSV
                // The CSV export runs before the report process starts, so it is written even if
                // the external report fails later.
                FunctionCsv.ToExportCsv(dat, "EmployeeConceptReport");
                #endregion Exportar CSV

                #region Crystall report
                // The report executable is expected in the application's base directory.
                string queryPath = AppDomain.CurrentDomain.BaseDirectory + @"JaltaNix.Report.Crystall.exe";
                // The arguments are positional: report path, company name, address, RNC, phones,
                // Nombre, and then two fixed report identifiers. ArgumentList quotes each value,
                // so values containing spaces stay single arguments.
                ProcessStartInfo startInfo = new ProcessStartInfo(queryPath);
                startInfo.ArgumentList.Add(@"Nom\EmployeeConceptReport");
                startInfo.ArgumentList.Add(SharedData.NombreCompany.Trim());
                startInfo.ArgumentList.Add(SharedData.AddressCompany.Trim());
                startInfo.ArgumentList.Add(SharedData.RNC.Trim());
                startInfo.ArgumentList.Add(SharedData.Tels.Trim());
                startInfo.ArgumentList.Add(SharedData.Nombre.Trim());
                startInfo.ArgumentList.Add("EmployeeConcept");
                startInfo.ArgumentList.Add("EmployeeConceptReport");
                // Process.Start does not wait, so the page stays responsive while the report runs.
                Process.Start(startInfo);
                #endregion Crystall report
            }
            else
            {
                // The caption uses Result?.Message, so a null Result gives an empty caption rather
                // than an exception.
                MessageBox.Show("No hay registros para mostrar", viewModel.Result?.Message,
                                MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SearchIncome()
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            JaltanixContext _context = new JaltanixContext();
            List<GenericColumn> columns = new List<GenericColumn>
            {
                new GenericColumn("IdTipo", "Codigo", true),
                new GenericColumn("TipoNombre", "Descripcion", true),
                new GenericColumn("CuentaIncentivo", "CuentaContable", true),
                new GenericColumn("TipoMonto", "Monto", true)
            };

            // IdTipo is turned into a string for Codigo, which is why the lookup after the dialog
            // compares string forms.
            var items = (viewModel.TipoIngresoList)
                        .OrderBy(x => x.IdTipo)
                        .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                        .Select(inc => new
                        {
                            Codigo = inc.IdTipo.ToString(),
                            Nombre = inc.TipoNombre.Trim(),
                            Cuenta = inc.CuentaIncentivo.Trim(),
                            Monto = inc.TipoMonto
                        }).ToList();
            var itemsCollectionView = new ListCollectionView(items);
            var genericSearchWindow = new GenericSearchWindow("Consulta de Ingresos", itemsCollectionView, columns, 800d, 450d);
            genericSearchWindow.ShowDialog();
            if (genericSearchWindow.DialogResult.HasValue && genericSearchWindow.DialogResult.Value)
            {
                string code = genericSearchWindow.selectedItem.Codigo;
                // For example, choosing row "12" matches the income type whose IdTipo.ToString()
                // is "12".
                TiposIngresoViewModel income = viewModel.TipoIngresoList.FirstOrDefault(x => x.IdTipo.ToString() == code);
                // SelectedTipo holds the id as text, the same format the text box validation works
                // with.
                viewModel.SelectedTipo = income.IdTipo.ToString();
                viewModel.SelectedTipoNom = income.TipoNombre;
            }
        }
        private void SearchDiscount()
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            JaltanixContext _context = new JaltanixContext();
            List<GenericColumn> columns = new List<GenericColumn>
            {
                new GenericColumn("IdTipo", "Codigo", true),
                new GenericColumn("TipoNombre", "Descripcion", true),
                new GenericColumn("CuentaDescuento", "CuentaDescuento", true),
                new GenericColumn("TipoMonto", "Monto", true)
            };

            // This matches the income search except that it uses the discount list and the
            // CuentaDescuento account.
            var items = (viewModel.TipoDescuentoList)
                        .OrderBy(x => x.IdTipo)
                        .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                        .Select(inc => new
                        {
                            Codigo = inc.IdTipo.ToString(),
                            Nombre = inc.TipoNombre.Trim(),
                            Cuenta = inc.CuentaDescuento.Trim(),
                            Monto = inc.TipoMonto
                        }).ToList();
            var itemsCollectionView = new ListCollectionView(items);
            var genericSearchWindow = new GenericSearchWindow("Consulta de Descuento", itemsCollectionView, columns, 800d, 450d);
            genericSearchWindow.ShowDialog();
            if (genericSearchWindow.DialogResult.HasValue && genericSearchWindow.DialogResult.Value)
            {
                string code = genericSearchWindow.selectedItem.Codigo;
                // SelectedTipo and SelectedTipoNom are shared with the income search, so the last
                // concept picked of either kind replaces the earlier one.
                TiposDescuentoViewModel dscto = viewModel.TipoDescuentoList.FirstOrDefault(x => x.IdTipo.ToString() == code);
                viewModel.SelectedTipo = dscto.IdTipo.ToString();
                viewModel.SelectedTipoNom = dscto.TipoNombre;
            }
        }
        #endregion Search

        #region Events
        /// <summary>
        /// One LostFocus handler serves both code boxes; the control name is passed so the view
        /// model knows which field the trimmed text belongs to.
        /// </summary>
        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            // Focus loss from any control that is not a TextBox is ignored.
            if (sender is TextBox textBox)
            {
                if (textBox == this.codigo_empleadoTextBox)
                {
                    viewModel.ValidationSearchCode(this.codigo_empleadoTextBox.Name.ToString(), this.codigo_empleadoTextBox.Text.Trim());
                }
                else if (textBox == this.TipoConcepto_codigoTextBox)
                {
                    viewModel.ValidationSearchCode(this.TipoConcepto_codigoTextBox.Name.ToString(), this.TipoConcepto_codigoTextBox.Text.Trim());
                }
            }
        }

        /// <summary>
        /// The message bar is cleared on every notification, so a successful result removes any
        /// earlier warning.
        /// </summary>
        private void Notification(object sender, EventArgs e)
        {
            EmployeeConceptPageViewModel viewModel = (EmployeeConceptPageViewModel)this.DataContext;

            // Limpia el mensaje anterior
            this.msgbar.Clear();

            // Valida si la respuesta actual no fue exitosa
            if (!viewModel.Result.Success)
                this.msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }
        #endregion Events
    }
}
