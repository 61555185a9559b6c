/*
 * Code-behind for a payroll page that routes ribbon clicks, combo box and grid events into the
 * view model's async loads and actions, then switches ribbon buttons on or off to match the
 * result. The constructor subscribes to three view model events, relabels and wires the ribbon,
 * and starts loading the payroll list and its configuration. Changing the payroll reloads the grid
 * and resets button states, with the bank note-of-debit setting able to override the Close button.
 * Actions open dialogs, separate windows or tabs hosted by the enclosing MainWindow or
 * SecondaryWindow, and outcomes come back through ViewModel.Result and appear in msgbar alerts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Pages.Nom.Commission;
using JaltaNix.UI.WPF.Pages.Nom.OtherDiscount;
using JaltaNix.UI.WPF.Pages.Nom.OtherIncome;
using JaltaNix.UI.WPF.Pages.Nom.SalaryAdvance;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollViewPage.xaml
    /// </summary>
    public partial class PayrollViewPage : Page
    {
        /// <summary>
        /// The constructor reads this right after InitializeComponent, so the XAML must already
        /// have set DataContext. If DataContext is null, the subscriptions below throw; if it holds
        /// another type, the cast throws.
        /// </summary>
        private PayrollViewPageViewModel ViewModel => (PayrollViewPageViewModel)DataContext;

        public PayrollViewPage()
        {
            InitializeComponent();

            ViewModel.ButtonNotification += ButtonNotification;
            ViewModel.nominaPagadaGenerada += NominaPagadaGenerada;
            ViewModel.Notification += Notification;
            // Called once directly so that btnShow starts in step with VerBool, before the view
            // model raises any notification.
            ButtonNotification(this, EventArgs.Empty);
            customRibbon.GrupoAuditar.Visibility = Visibility.Collapsed;
            customRibbon.btnExportCsv.Visibility = Visibility.Collapsed;
            customRibbon.GrupoEmail.Visibility = Visibility.Visible;

            // Refresh runs the view model command directly. The other ribbon buttons go through
            // Btn_Click.
            customRibbon.btnRefresh.Command = ViewModel.LoadDataCommand;
            // The delete, new and show buttons are reused with the captions Close, Open and
            // Details.
            customRibbon.btnDeleteLabel.Text = "Cerrar";
            customRibbon.btnNewLabel.Text = "Aperturar";
            customRibbon.btnShowLabel.Text = "Detalles";


            // Every button here shares Btn_Click, which tells them apart by comparing sender with
            // each button.
            customRibbon.btnShow.Click += Btn_Click;
            customRibbon.btnDelete.Click += Btn_Click;
            nominaComboBox.SelectionChanged += NominaComboBox_SelectionChanged;
            customRibbon.btnNew.Click += Btn_Click;
            customRibbon.btnExportExcel.Click += Btn_Click;
            customRibbon.btnOtrosDescuentos.Click += Btn_Click;
            customRibbon.btnOtroIngreso.Click += Btn_Click;
            customRibbon.btnComision.Click += Btn_Click;
            customRibbon.btnAvance.Click += Btn_Click;
            customRibbon.btnEmail.Click += Btn_Click;

            // LoadData is async void, so the constructor returns before the payroll list and
            // configuration have loaded.
            LoadData();
        }

        private void ButtonNotification(object sender, EventArgs e)
        {
            customRibbon.btnShow.IsEnabled = ViewModel.VerBool;
        }
        /// <summary>
        /// Runs when the payroll changes, but it branches on whether secuenciaComboBox has a
        /// selection.
        /// </summary>
        private async void NominaComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.TextSearch = string.Empty;
            if (secuenciaComboBox.SelectedItem != null)
            {
                await ViewModel.LoadData();
                customRibbon.btnDelete.IsEnabled = true;
                customRibbon.btnRefresh.IsEnabled = true;
                customRibbon.BtnPrint.IsEnabled = true;
                customRibbon.btnNew.IsEnabled = false;

                // The email button is disabled only when NominaPagadaBanco is exactly true. For
                // example, a null header or a null flag gives null != true, which is true, so the
                // button stays enabled.
                customRibbon.btnEmail.IsEnabled = ViewModel.SelectedEncabezado?.NominaPagadaBanco != true;
            }
            else
            {
                // With no sequence selected, the grid and all four totals are reset so the
                // previous payroll's figures don't stay on screen, and only Open stays usable.
                ViewModel.ListNomina = new List<NominaRetornoDetalleViewModel>();
                ViewModel.TotalDescuentos = 0;
                ViewModel.TotalIngresos = 0;
                ViewModel.TotalNeto = 0;
                ViewModel.TotalRetenciones = 0;
                customRibbon.btnDelete.IsEnabled = false;
                customRibbon.btnRefresh.IsEnabled = false;
                customRibbon.BtnPrint.IsEnabled = false;
                customRibbon.btnNew.IsEnabled = true;
                customRibbon.btnEmail.IsEnabled = false;
            }

            // Runs after both branches, so GenerarNdBanco overrides whatever the branch set for
            // Close. A missing configuration counts as false. The tooltip set here is not cleared
            // anywhere in this page.
            if (ViewModel.ConfiguracioneView?.GenerarNdBanco ?? false)
            {
                customRibbon.btnDelete.IsEnabled = false;
                customRibbon.btnDelete.ToolTip = "La nomina esta configurada para generar nota de debito, favor de cerrarla por contabilidad";
            }
        }

        /// <summary>
        /// The configuration load starts only after LoadNomina completes. Because the method is
        /// async void, callers can't await it or catch its exceptions.
        /// </summary>
        private async void LoadData()
        {
            await ViewModel.LoadNomina();
            await ViewModel.LoadConfiguracion();
        }

        /// <summary>
        /// The `as` cast gives null both when no row is selected and when the selected item is of
        /// another type.
        /// </summary>
        private NominaRetornoDetalleViewModel SelectedRow => FilterDataGrid.SelectedItem as NominaRetornoDetalleViewModel;

        /// <summary>
        /// The button comparisons run in order and the first match wins. Buttons that need a row do
        /// nothing when SelectedRow is null, because every later branch compares against a
        /// different button.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            if (sender == customRibbon.btnShow && SelectedRow != null)
            {

                // The drawer toggles on each click, and details are fetched only when it opens,
                // using the trimmed employee code.
                Drawer.IsRightDrawerOpen = !Drawer.IsRightDrawerOpen;
                if (Drawer.IsRightDrawerOpen)
                    await ViewModel.LoadSelectedDetalle(SelectedRow.Emp_cod.Trim());
            }
            else if (sender == customRibbon.btnDelete)
            {
                // Short-circuit evaluation means the header's bank flag is read only when the grid
                // has no rows.
                if (FilterDataGrid.Items.Count > 0 || ViewModel.SelectedEncabezado.NominaPagadaBanco == true)
                {
                    PayrollCloseWindow wind = new PayrollCloseWindow(ViewModel.SelectedEncabezado);
                    wind.Show();
                }
                else
                    new CustomMessageBox(JaltaNix.Utilities.Enums.MessageType.Warning, JaltaNix.Utilities.Enums.DialogType.No, "Esta nómina no tiene empleado asignados").ShowDialog();
            }
            else if (sender == customRibbon.btnNew)
            {
                // ShowDialog returns bool?, so closing the dialog without answering counts as No.
                if (new CustomMessageBox(JaltaNix.Utilities.Enums.MessageType.Question, JaltaNix.Utilities.Enums.DialogType.YesNo, ViewModel.SelectedTipoNomina.TipoDescripcion + "\n\n¿Desea abrir esta nomina?").ShowDialog() == true)
                {
                    // The open window appears when there is no previous header or the frequency
                    // code equals 4. In every other case the payroll opens directly through
                    // OpenPayroll.
                    if (await ViewModel.GetLastEncabezado() == null || ViewModel.SelectedTipoNomina.TipoFrecuencia == 4)
                    {
                        PayrollOpenWindow wind = new PayrollOpenWindow(ViewModel.SelectedTipoNomina);
                        wind.Show();
                    }
                    else
                        await OpenPayroll();
                }
            }else if (sender == customRibbon.btnExportExcel)
                ExportToExcel();
            else if(sender == customRibbon.btnOtrosDescuentos && SelectedRow is NominaRetornoDetalleViewModel descuento)
                OpenTab("Otros descuentos", new NewOtherDiscountFormPage(descuento.Emp_cod, ViewModel.SelectedTipoNomina?.Id ?? 0, ViewModel.SelectedEncabezado?.TipoSecuencia ?? 0), height: 900, width: 1100);
            else if (sender == customRibbon.btnOtroIngreso && SelectedRow is NominaRetornoDetalleViewModel ingreso)
                OpenTab("Otros ingresos", new NewOtherIncomeFormPage(ingreso.Emp_cod, ViewModel.SelectedTipoNomina?.Id ?? 0, ViewModel.SelectedEncabezado?.TipoSecuencia ?? 0), height: 900, width: 1100);
            else if (sender == customRibbon.btnComision && SelectedRow is NominaRetornoDetalleViewModel comision)
                OpenFilteredList("Comisión", "/Pages/Nom/Commission/CommissionViewPage.xaml", page => (page as CommissionViewPage)?.FilterEmployee(comision.Emp_cod));
            else if (sender == customRibbon.btnAvance && SelectedRow is NominaRetornoDetalleViewModel avance)
                OpenFilteredList("Avance a sueldo", "/Pages/Nom/SalaryAdvance/SalaryAdvanceViewPage.xaml", page => (page as SalaryAdvanceViewPage)?.FilterEmployee(avance.Emp_cod));
            else if (sender == customRibbon.btnEmail)
            {
                // The confirmation is compared with true, so dismissing the dialog leaves the
                // payroll unchanged.
                bool confirmed = new CustomMessageBox(
                    JaltaNix.Utilities.Enums.MessageType.Question, JaltaNix.Utilities.Enums.DialogType.YesNo,
                    "¿Desea marcar esta nómina como pagada a banco?\nEsta acción no se puede deshacer.").ShowDialog() == true;
        
                if (confirmed)
                {
                    await ViewModel.MarkPayrollAsPaidToBank();
                    // Result is read only after the await, so it reflects the outcome of the
                    // bank-payment call.
                    if (ViewModel.Result.Success)
                    {
                        msgbar.SetSuccessAlert(ViewModel.Result.Message, 5);
                        customRibbon.btnEmail.IsEnabled = false;   // disable until next selection
                    }
                    else
                        msgbar.SetWarningAlert(ViewModel.Result.Message, 5);
                }
            }
        }

        /// <summary>
        /// Each grid row becomes a dictionary whose keys are Spanish captions, in a fixed order.
        /// That list goes to FunctionExcel. The Cast throws if ItemsSource holds any other item
        /// type.
        /// </summary>
        private void ExportToExcel()
        {
            // With no rows, the method shows a warning and skips the export entirely.
            if (FilterDataGrid.ItemsSourceCount <= 0)
            {
                msgbar.SetWarningAlert("No hay datos para exportar", 5);
                return;
            }

            var listNomina = FilterDataGrid.ItemsSource.Cast<NominaRetornoDetalleViewModel>()
            .Select(item => new Dictionary<string, object>
            {
                { "Empleado", item.Emp_cod },
                { "Nombre", item.Emp_nom },
                { "Salario", item.Emp_sue },
                { "Otros Ingresos", item.Monto_ingresos },
                { "Comisiones", item.Monto_comision },
                { "Vacaciones", item.Monto_vacaciones },
                { "Vehiculo", item.Monto_vehiculo },
                { "AFP", item.Monto_afp },
                { "SFS", item.Monto_sfs },
                { "ISR", item.Monto_isr },
                { "Seguro", item.Monto_seguros },
                { "Descuentos", item.Monto_desc },
                { "Avances a Sueldo", item.Monto_prest },
                { "Total a Pagar", item.total }
            })
            .ToList();
            var functionExcel = new FunctionExcel();
            functionExcel.ToExcelResource(listNomina);
        }
        /// <summary>
        /// The view model's message is shown as information whatever the outcome. The buttons are
        /// then set the same way as when a sequence is selected.
        /// </summary>
        public async Task OpenPayroll()
        {
            await ViewModel.PayrollOpen();
            msgbar.SetInformationAlert(ViewModel.Result.Message, 5);
            customRibbon.btnDelete.IsEnabled = true;
            customRibbon.btnRefresh.IsEnabled = true;
            customRibbon.BtnPrint.IsEnabled = true;
            customRibbon.btnNew.IsEnabled = false;
        }

        /// <summary>
        /// The employee code comes from the DataContext of the clicked element, which is its grid
        /// row.
        /// </summary>
        private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
        {
            //cast the sender
            if (sender is FrameworkElement fe && fe.DataContext is NominaRetornoDetalleViewModel Dpolicy)
                EmployeeActions.OpenEmployee(this, Dpolicy.Emp_cod);

        }
        /// <summary>
        /// An omitted height or width stays 0. Both are stored in the tab's Tag as TabProperties
        /// for the host window to read.
        /// </summary>
        private void OpenTab(string header, Page page, int height = default, int width = default)
        {
            ModernWpf.Controls.Frame frame = new ModernWpf.Controls.Frame();
            frame.Navigate(page, UriKind.Relative);
            TabItem tab = new TabItem
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties { Height = height, Width = width }
            };

            AddTab(tab);
        }

        private void OpenFilteredList(string header, string uri, Action<object> filter)
        {
            ModernWpf.Controls.Frame frame = new ModernWpf.Controls.Frame();
            frame.Navigate(new Uri(uri, UriKind.RelativeOrAbsolute));
            // The filter runs on LoadCompleted because a URI navigation fills frame.Content only
            // after loading. The callers' `as` casts turn a mismatched page into a no-op.
            frame.LoadCompleted += (_, _) => filter(frame.Content);

            TabItem tab = new TabItem
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties(),
            };

            AddTab(tab);
        }

        /// <summary>
        /// A MainWindow host detaches the tab with DisengageTab, and a SecondaryWindow host adds it
        /// to its own tab control. Under any other window, the tab is silently dropped.
        /// </summary>
        private void AddTab(TabItem tab)
        {
            if (Window.GetWindow(this) is MainWindow MainWindowControl)
                MainWindowControl.tabControl.DisengageTab(tab);
            else if (Window.GetWindow(this) is SecondaryWindow secondControl)
                secondControl.tabSecondControl.AddTab(tab);
        }

        /// <summary>
        /// Enables the action group only while a row is selected, and refreshes the drawer's
        /// details when the drawer is open.
        /// </summary>
        private async void FilterDataGrid_Selected(object sender, RoutedEventArgs e)
        {
            if (SelectedRow != null)
            {
                customRibbon.GrupoAcciones.IsEnabled = true;
                if (Drawer.IsRightDrawerOpen)
                    await ViewModel.LoadSelectedDetalle(SelectedRow.Emp_cod.Trim());
            }
            else
                customRibbon.GrupoAcciones.IsEnabled = false;
        }

        /// <summary>
        /// Raised by the view model. After the modal message, Close is the only button left enabled
        /// among those handled here, so the user can close this payroll before opening a new
        /// sequence.
        /// </summary>
        private void NominaPagadaGenerada(object? sender, EventArgs e)
        {
            new CustomMessageBox(JaltaNix.Utilities.Enums.MessageType.Question, JaltaNix.Utilities.Enums.DialogType.No, "Esta nómina ya ha sido pagada. Por favor, cierre esta nómina y abra una nueva secuencia.").ShowDialog();
            customRibbon.btnDelete.IsEnabled = true;
            customRibbon.GrupoAcciones.IsEnabled = false;
            customRibbon.btnNew.IsEnabled = false;
            customRibbon.btnShow.IsEnabled = false;
            customRibbon.BtnPrint.IsEnabled = false;
        }

        /// <summary>
        /// Successful results are ignored here. Only failures show a warning.
        /// </summary>
        private void Notification(object? sender, EventArgs e)
        {
            if (!ViewModel.Result.Success)
                msgbar.SetWarningAlert(ViewModel.Result.Message, 5);
        }
    }
}
