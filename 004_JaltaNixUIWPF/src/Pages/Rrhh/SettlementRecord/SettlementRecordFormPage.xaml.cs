/*
 * Runs a WPF form for creating, viewing and editing employee settlement records. Calculations and
 * persistence are delegated to the SettlementRecordFormPageViewModel held in the page's
 * DataContext. The constructor wires ribbon buttons, checkboxes and the view model's Notification,
 * MessageBox and RefreshView events to handlers here. PerformLoad then either loads the record for
 * the passed employee code or starts a blank one, and afterwards loads reasons, hyperlinks and the
 * report list. Ribbon clicks, search links and most F-key shortcuts go through Btn_Click, which
 * toggles viewModel.Enabled together with the save and cancel buttons. Reports go either to a CSV
 * plus an external report process, or through the view model's Word builder and a PDF conversion.
 */
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Pages.Rrhh.LiquidationRatio;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities;
using static JaltaNix.Utilities.DateFunctions;
using JaltaNix.Utilities.ListModule;
using AlertBarWpf;
using AutoMapper;
using Microsoft.Win32;
using Notifications.Wpf.Core;


namespace JaltaNix.UI.WPF.Pages.Rrhh.SettlementRecord
{

    public partial class SettlementRecordFormPage : Page
    {


        /// <summary>
        /// Replaced in the constructor by the caller's model; PerformLoad reads only its EmpCod, to
        /// choose between loading an existing record and starting a new one.
        /// </summary>
        NomLiquidacionViewModel nomLiquidacionViewModel = new NomLiquidacionViewModel();
        /// <summary>
        /// Permission key checked by the ribbon in Page_Loaded and forwarded to the
        /// settlement-reason form opened from razonLink.
        /// </summary>
        string Uri = string.Empty;

        /// <summary>
        /// IsEnable sets the initial editability through viewModel.Enabled; uri becomes the page's
        /// permission key.
        /// </summary>
        public SettlementRecordFormPage(NomLiquidacionViewModel nomLiquidacionViewModel, bool IsEnable, string uri)
        {
            InitializeComponent();
            URILink.RequestNavigate += URILink_RequestNavigate;
            // The cast assumes the XAML has already set a SettlementRecordFormPageViewModel as
            // DataContext, so it must follow InitializeComponent.
            SettlementRecordFormPageViewModel viewModel = (SettlementRecordFormPageViewModel)DataContext;
            // These subscriptions route the view model's results to the alert bar, a modal message
            // box and a refresh of the open settlement list page.
            viewModel.Notification += Notification!;
            viewModel.MessageBox += MenssageBox!;
            viewModel.RefreshView += RefreshView!;
            viewModel.Enabled = IsEnable;

            this.nomLiquidacionViewModel = nomLiquidacionViewModel;

            // Save and Cancel start disabled and are enabled only by the New or Edit branches of
            // Btn_Click.
            customRibbon.btnSave.IsEnabled = false;
            customRibbon.btnCancel.IsEnabled = false;
            btnCalcular.Command = viewModel.LoadSalaryAndComitionCommand;
            // Edit is hidden but still wired to Btn_Click, and F4 can still reach its branch
            // through Page_KeyDown.
            customRibbon.btnEdit.Visibility = Visibility.Hidden;

            customRibbon.btnCancel.Click += Btn_Click;
            customRibbon.btnNew.Click += Btn_Click;
            customRibbon.btnSave.Click += Btn_Click;
            customRibbon.btnEdit.Click += Btn_Click;
            // Delete is hidden; its action comes from DeleteCommand, and a successful delete is
            // handled through the IsDelete path of Notification.
            customRibbon.btnDelete.Visibility = Visibility.Hidden;

            btnCompletar.Command = viewModel.CompletarDatosCommand;
            customRibbon.btnDelete.Command = viewModel.DeleteCommand;

            // The wait cursor covers only the synchronous wiring and is reset before PerformLoad,
            // which continues asynchronously.
            Mouse.OverrideCursor = Cursors.Wait;
            // Checked and Unchecked share one handler, so unticking the notice box re-runs
            // VerificationCheck as well.
            checkPreaviso.Checked += CheckBox_Checked;
            checkPreaviso.Unchecked += CheckBox_Checked;

            cesantiaCheck.Checked += cesantiaCheck_Checked;
            cesantiaCheck.Unchecked += cesantiaCheck_Checked;
            VacationCheckBox.Checked += VacationCheckBox_Checked;
            VacationCheckBox.Unchecked += VacationCheckBox_Checked;
            NavidadCheckBox.Checked += NavidadCheckBox_Checked;
            NavidadCheckBox.Unchecked += NavidadCheckBox_Checked;

            Mouse.OverrideCursor = null;
            // PerformLoad is async void and is not awaited, so the constructor returns while
            // loading is still in progress.
            PerformLoad(viewModel);
            Uri = uri;
        }

        private async void PerformLoad(SettlementRecordFormPageViewModel viewModel)
        {
            // A non-blank employee code loads that employee's settlement; otherwise the page
            // behaves as if New had been clicked.
            if (!string.IsNullOrWhiteSpace(nomLiquidacionViewModel.EmpCod))
            {
                await viewModel.LoadLiquidacion(nomLiquidacionViewModel.EmpCod?.Trim()!);

            }
            else
            {
                // Passing null for the event args works because Btn_Click never reads e.
                Btn_Click(customRibbon.btnNew, null!);
            }

            // These lists load one after another, after the record branch, whichever branch ran.
            await viewModel.LoadRazonLiquidacion();
            await viewModel.LoadListHyperLinks();
            await viewModel.LoadListReportes();
        }


        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs once the page is loaded, by which time the constructor has assigned Uri.
            await customRibbon.ValidPermision(Uri);
        }

        /// <summary>
        /// Dispatches on the reference identity of sender, which can be a search link, a ribbon
        /// button or a button passed in by Page_KeyDown; any other sender does nothing.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel viewModel = (SettlementRecordFormPageViewModel)DataContext;

            if (sender == idLink) SearchData(sender);

            else if (sender == empleadoLink) SearchData(sender);

            else if (sender == razonLink) await OpenRegisterPageAsync(new RazonLiquidacionViewModel(), true);

            else if (sender == customRibbon.btnCancel)
            {
                // Cancel lets the view model revert its state and then locks the form; the ribbon
                // button states are left unchanged here.
                await viewModel.CancelProcess();
                viewModel.Enabled = false;
            }

            else if (sender == customRibbon.btnNew)
            {
                // A blank record replaces the current one before the form is unlocked, and
                // DateReload resets the date fields for it.
                viewModel.LiquidacionView = new();
                viewModel.Enabled = true;
                customRibbon.btnSave.IsEnabled = true;
                customRibbon.btnCancel.IsEnabled = true;
                viewModel.DateReload();
            }

            else if (sender == customRibbon.btnSave)
            {
                // The buttons are disabled after the save finishes whatever its outcome; the
                // Notification handler shows the result and locks the form only on success.
                await viewModel.Save();
                customRibbon.btnSave.IsEnabled = false;
                customRibbon.btnCancel.IsEnabled = false;
            }

            else if (sender == customRibbon.btnEdit)
            {
                viewModel.Enabled = true;
                customRibbon.btnSave.IsEnabled = true;
                customRibbon.btnCancel.IsEnabled = true;
                customRibbon.btnEdit.IsEnabled = false;

                // Edit re-reads the employee from the database, by the current company code and
                // the code typed in the employee box, to recompute time of service.
                JaltanixContext? dbcontext = new JaltanixContext();
                Mapper mapper = new Mapper(AutoMapperConfig.CreateMap());

                // The null check below skips the service-time update when no mapped employee
                // results.
                NomEmpleadoViewModel? empleado = mapper.Map<NomEmpleadoViewModel>(dbcontext.NomEmpleados
                .FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == empleadoTextBox.Text));

                if (empleado != null)
                {
                    // Rebuilding the hire date from year, month and day drops its time of day
                    // before the age span up to now is computed.
                    List<completeDateDetail> detaillDate = DateFunctions.calculateAge(
                        new DateTime(empleado.EmpFechai.Year, empleado.EmpFechai.Month, empleado.EmpFechai.Day), DateTime.Now);

                    // Only the first entry of the returned list is used, and the code assumes the
                    // list has at least one.
                    viewModel.TiempoAno = detaillDate.FirstOrDefault()!.year;
                    viewModel.TiempoMes = detaillDate.FirstOrDefault()!.month;
                    viewModel.TiempoDia = detaillDate.FirstOrDefault()!.day;
                    viewModel.EmpleadoView = empleado;
                }
            }
        }

        /// <summary>
        /// Builds report data, writes it to a CSV named nameCsv, then starts the external report
        /// executable with positional arguments.
        /// </summary>
        private async void Print(string titulo, string nameCsv, string ruta)
        {
            SettlementRecordFormPageViewModel oViewModel = (SettlementRecordFormPageViewModel)DataContext;


            DataTable? data = new DataTable();

            // Only when the trimmed company RNC equals this exact value does it first load invoice
            // debt for the employee and request the report with the flag set to true.
            if (SharedData.RNC.Trim() == "130689271")
            {
                await oViewModel.ObtenerDeudaFactura(oViewModel.LiquidacionView.EmpCod!);
                data = await oViewModel.GetDataReport(titulo, true);
            }
            else
            {
                data = await oViewModel.GetDataReport(titulo, false);
            }

            // A null table stops here, so no CSV is written and no process is started.
            if (data != null)
            {

                // The CSV is written before the launch because the report process receives its
                // name as an argument.
                FunctionCsv.ToExportCsv(data, nameCsv);

                string reportsAppPath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";

                // ArgumentList quotes each entry on its own, so values with spaces stay single
                // arguments. The order is report path, company name, address, RNC, phones,
                // SharedData.Nombre, then the export name in both of the last two slots.
                ProcessStartInfo reportStartInfo = new ProcessStartInfo(reportsAppPath);
                // Null paths and names become empty strings so that the later arguments keep their
                // positions.
                reportStartInfo.ArgumentList.Add(ruta ?? string.Empty);
                reportStartInfo.ArgumentList.Add(SharedData.NombreCompany.Trim());
                reportStartInfo.ArgumentList.Add(SharedData.AddressCompany.Trim());
                reportStartInfo.ArgumentList.Add(SharedData.RNC.Trim());
                reportStartInfo.ArgumentList.Add(SharedData.Tels.Trim());
                reportStartInfo.ArgumentList.Add(SharedData.Nombre.Trim());
                reportStartInfo.ArgumentList.Add(nameCsv ?? string.Empty);
                reportStartInfo.ArgumentList.Add(nameCsv ?? string.Empty);

                // The page does not wait for the report process to finish.
                Process.Start(reportStartInfo);
            }
        }


        private void reportsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (reportsComboBox.SelectedItem != null)
            {
                ListModuleMenu selectReport = (ListModuleMenu)reportsComboBox.SelectedItem;

                // Word templates take their own path. The selection is cleared first so that the
                // same template can be picked again. The re-entry this causes ends at the null
                // check above.
                if (selectReport.IdOption == "WORD")
                {
                    reportsComboBox.SelectedItem = null;
                    // Started without awaiting; PrintWordAsync catches its own exceptions and
                    // shows them in the alert bar.
                    _ = PrintWordAsync(selectReport);
                    return;
                }
                // Other reports pass their description as the title, EstName as the CSV name and
                // URI as the report path; the selection stays as it is.
                Print(selectReport.Description, selectReport.EstName!, selectReport.URI!);
            }
        }


        private async Task PrintWordAsync(ListModuleMenu plantilla)
        {
            SettlementRecordFormPageViewModel? viewModelLocal = (SettlementRecordFormPageViewModel)DataContext;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The view model fills the chosen template for the current record; a null result
                // returns quietly, and the finally block still resets the cursor.
                byte[]? processedDocx = await viewModelLocal.BuildWordDocumentAsync(plantilla.ID);

                if (processedDocx == null) return;

                // The name combines template name, trimmed employee code and a seconds-level
                // timestamp; for example template "Carta" and code "00123" give "Carta_00123_"
                // followed by 14 digits.
                string baseName = $"{plantilla.Name}_{viewModelLocal.LiquidacionView.EmpCod?.Trim()}_{DateTime.Now:yyyyMMddHHmmss}";
                // Each character that is invalid in a file name becomes an underscore, so "A/B"
                // becomes "A_B".
                foreach (char c in Path.GetInvalidFileNameChars())
                    baseName = baseName!.Replace(c, '_');

                (bool converted, string outputPath) = PdfConverter.TryConvertToPdf(processedDocx, baseName);

                // The shell opens whichever file came back; when conversion failed it is the .docx
                // itself, and the warning says so.
                Process.Start(new ProcessStartInfo(outputPath) { UseShellExecute = true });
                if (!converted)
                    msgbar.SetWarningAlert("Microsoft Word no está instalado. Se abrió el documento .docx.", 4);
            }
            catch (Exception ex)
            {
                // Any failure while building, converting or opening is shown as a warning instead
                // of propagating.
                msgbar.SetWarningAlert("Error al generar el documento: " + ex.Message);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }


        private async void BtnSubirPlantilla_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "Seleccionar plantilla Word (.docx)",
                Filter = "Documentos Word (*.docx)|*.docx"
            };

            // A cancelled dialog leaves everything unchanged.
            if (dialog.ShowDialog() != true)
                return;

            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            try
            {
                // Looks up the template type id for the current company; null means the type is
                // not registered and nothing is read or saved.
                int? idTipo = await oViewModel.GetTipoPlantillaIdAsync();
                if (idTipo == null)
                {
                    msgbar.SetWarningAlert("El tipo de plantilla \"Liquidacion\" no está registrado para esta compañía.");
                    return;
                }

                byte[] bytes;
                // FileShare.ReadWrite allows reading a file that another program still has open
                // for writing.
                using (FileStream fs = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (MemoryStream ms = new MemoryStream())
                {
                    fs.CopyTo(ms);
                    bytes = ms.ToArray();
                }

                // The stored template name is the trimmed file name without extension, and that
                // name is used to detect duplicates.
                string nombre = Path.GetFileNameWithoutExtension(dialog.FileName).Trim();

                int? existenteId = await oViewModel.FindPlantillaIdAsync(idTipo.Value, nombre);

                // When a template with the same name exists, replacing it needs an explicit Yes;
                // any other answer returns without saving.
                if (existenteId != null)
                {
                    MessageBoxResult confirmacion = MessageBox.Show(
                        "Ya existe una plantilla llamada \"" + nombre + "\". ¿Desea reemplazarla?",
                        "Confirmar reemplazo",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);

                    if (confirmacion != MessageBoxResult.Yes) return;
                }

                // existenteId is passed through, so the view model receives the id of the matching
                // template when one was found, or null when none was.
                await oViewModel.SavePlantillaAsync(idTipo.Value, nombre, bytes, existenteId);

                msgbar.SetSuccessAlert("Plantilla \"" + nombre + "\" guardada correctamente.");
            }
            catch (Exception ex)
            {
                msgbar.SetWarningAlert("Error al guardar la plantilla: " + ex.Message);
            }
        }


        private async void SearchEmployee(SettlementRecordFormPageViewModel viewModel)
        {
            EmployeeConsultationWindow consultationWindow = new EmployeeConsultationWindow();

            if (consultationWindow.ShowDialog() == true)
            {
                // The chosen code is matched against the already loaded EmpleadoList for the
                // current company; no match leaves the form untouched.
                string code = consultationWindow.SelectedEmployee?.EmpCod!;

                NomEmpleadoViewModel? empleado = viewModel.EmpleadoList.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == code);

                if (empleado == null)
                {
                    return;
                }

                // Same order as ValidatingSearchCode: a fresh record, then SelectedEmployeeLink
                // fills it, then EmpleadoView is set and the dates are reset.
                viewModel.LiquidacionView = new NomLiquidacionViewModel();
                await viewModel.SelectedEmployeeLink(empleado);
                viewModel.EmpleadoView = empleado;
                viewModel.DateReload();
            }
        }


        private async void SearchData(object sender)
        {
            SettlementRecordFormPageViewModel oViewModel = (SettlementRecordFormPageViewModel)DataContext;
            if (sender == idLink)
            {
                // Columns are described by property key, caption and a true flag for the generic
                // search window.
                List<GenericColumn> columns = new List<GenericColumn>
                {
                    new GenericColumn("SerialId", "ID", true),
                    new GenericColumn("EmpCod", "Codigo", true),
                    new GenericColumn("NombreEmpleado", "Nombre Empleado", true),
                    new GenericColumn("FecLiq", "Fecha Liquidacion", true),
                    new GenericColumn("Causa", "Causa", true),

                };

                // Settlements are sorted by SerialId and projected to anonymous rows with trimmed
                // text, which the search window reads dynamically.
                List<dynamic> data = oViewModel.LiquidacionList.OrderBy(x => x.SerialId).Select(liq => new
                {
                    liq.SerialId,
                    Codigo = liq.EmpCod?.Trim(),
                    NombreEmpleado = liq.NombreEmpleado?.Trim(),
                    liq.FecLiq,
                    Causa = liq.Causa?.Trim()
                })
                .ToList<dynamic>();

                var collectionViews = new ListCollectionView(data);
                GenericSearchWindow searchWindow = new GenericSearchWindow("Consulta de Liquidaciones", collectionViews, columns, 800, 450);

                searchWindow.ShowDialog();

                if (searchWindow.DialogResult == true)
                {
                    dynamic selected = searchWindow.selectedItem!;
                    // The row's employee code, not its SerialId, is what LoadLiquidacion receives.
                    string code = (string)selected.Codigo;

                    // The selected settlement is shown read-only, with Save and Cancel disabled,
                    // until Edit or New is used.
                    oViewModel.DateReload();
                    await oViewModel.LoadLiquidacion(code);
                    oViewModel.Enabled = false;
                    customRibbon.btnSave.IsEnabled = false;
                    customRibbon.btnCancel.IsEnabled = false;
                }
            }
            else if (sender == empleadoLink)
            {
                SearchEmployee(oViewModel);
            }
        }

        private async void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the code box triggers an employee lookup by the typed code.
            await UpdateControls(sender as TextBox);
        }

        private async Task ValidatingSearchCode(string code, object sender)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Codes are compared after trimming both sides, so stored padding does not prevent a
            // match.
            NomEmpleadoViewModel? employee = oViewModel.EmpleadoList.FirstOrDefault(a => a.EmpCod.Trim() == code.Trim());
            if (employee != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                oViewModel.LiquidacionView = new();
                await oViewModel.SelectedEmployeeLink(employee);
                oViewModel.EmpleadoView = employee;
                oViewModel.DateReload();
                // The box is overwritten with the stored code, which may include padding that was
                // trimmed for the comparison.
                empleadoTextBox.Text = employee.EmpCod;
                Mouse.OverrideCursor = null;
            }

            // When no employee matched, this overload clears the text box.
            UpdateControls(sender as TextBox, employee!);
        }

        private void UpdateControls(TextBox txtBox, NomEmpleadoViewModel employee)
        {
            // A sender that is not a TextBox arrives as null and is ignored.
            if (txtBox == null) return;

            if (employee == null)
                txtBox.Text = string.Empty;
        }

        private async Task UpdateControls(TextBox txtBox)
        {
            // An empty box triggers no lookup, so clearing the field leaves the loaded data as it
            // is.
            if (txtBox == null) return;

            if (!string.IsNullOrEmpty(txtBox.Text))
            {
                await ValidatingSearchCode(txtBox.Text.Trim(), txtBox);
                return;
            }
        }

        private void URILink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // The link's absolute URI is opened through the shell, and Handled stops any
                // further navigation of the hyperlink.
                string target = e.Uri.AbsoluteUri;

                // Abre la URL usando el navegador predeterminado
                Process.Start(new ProcessStartInfo
                {
                    FileName = target,
                    UseShellExecute = true
                });

                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al intentar abrir el enlace: " + ex.Message);
            }
        }

        /// <summary>
        /// Rejects any typed input containing a non-digit; for example "5" passes while "5a" or "-"
        /// is blocked.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Shared by several checkboxes. The notice box re-verifies its amounts. The invoice and
        /// advance boxes recompute their own amount first and then the totals, in that order, so
        /// the totals include the new value.
        /// </summary>
        private async void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            if (sender == checkPreaviso) oViewModel.VerificationCheck();
            if (sender == facturaCheckBox)
            {
                await oViewModel.CalculoFactura();
                oViewModel.CalculoTotales();
            }

            if (sender == avanceCheckBox)
            {
                await oViewModel.CalculoAvanceASueldo();
                oViewModel.CalculoTotales();
            }
        }

        /// <summary>
        /// Unticking the invoice or advance box only recomputes the totals and does not recalculate
        /// the component itself.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            if (sender == facturaCheckBox) oViewModel.CalculoTotales();
            if (sender == avanceCheckBox) oViewModel.CalculoTotales();
        }

        private async void salarioBox_LostFocus(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Only the payment-days box reloads salary and commission when it loses focus.
            if (sender == diasPagoBox)
                await oViewModel.LoadSalaryAndComition();
        }

        private void cesantiaCheck_Checked(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Wired to both Checked and Unchecked, so the severance amounts are re-verified in
            // either state.
            oViewModel.VerificationCheckCesantia();
        }

        private async void VacationCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Runs on both tick and untick, reloading the vacation figures each time.
            await oViewModel.VacationLoad();
        }

        private async void NavidadCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Runs on both tick and untick, using the current record's employee code.
            await oViewModel.LoadCalculoNavideño(oViewModel.LiquidacionView.EmpCod);
        }

        private SettlementRecordViewPage GetViewPageContext()
        {
            // Searches SecondaryWindows first, then MainWindows, for a tab control that has a tab
            // whose Frame hosts a SettlementRecordViewPage.
            var tabControl = System.Windows.Application.Current.Windows
                .OfType<SecondaryWindow>().FirstOrDefault(window =>
                        window.tabSecondControl.tabControl.Items
                .OfType<TabItem>().Select(tab => tab.Content).OfType<Frame>().Select(frame => frame.Content)
                .OfType<SettlementRecordViewPage>().Any(s => s != null))
                ?.tabSecondControl
                 ?? System.Windows.Application.Current.Windows
                .OfType<MainWindow>().FirstOrDefault(window =>
                        window.tabControl.tabControl.Items
                .OfType<TabItem>().Select(tab => tab.Content).OfType<Frame>().Select(frame => frame.Content)
                .OfType<SettlementRecordViewPage>().Any(s => s != null))
                ?.tabControl;

            // Returns the first such list page in the tab control that was found, or null when no
            // window hosts one.
            return tabControl == null ? null! : tabControl.tabControl.Items
                .OfType<TabItem>().Select(tab => tab.Content).OfType<Frame>().Select(frame => frame.Content)
                .OfType<SettlementRecordViewPage>().FirstOrDefault()!;
        }

        public async void RefreshView(object sender, EventArgs e)
        {
            SettlementRecordViewPage viewPage = GetViewPageContext();

            // Returns early when no list page exists, or when the list page's window is neither a
            // SecondaryWindow nor a MainWindow; otherwise that page's view model reloads its list.
            if (viewPage == null || !Application.Current.Windows.OfType<SecondaryWindow>().Any(x => x == Window.GetWindow(viewPage))
               && !Application.Current.Windows.OfType<MainWindow>().Any(x => x == Window.GetWindow(viewPage))) return;

            SettlementRecordViewPageViewModel viewPageViewModel = (SettlementRecordViewPageViewModel)viewPage!.DataContext;
            await viewPageViewModel.LoadAsync();
        }

        private void MenssageBox(object sender, EventArgs e)
        {
            SettlementRecordFormPageViewModel oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Raised by the view model; shows its current Result message in a modal box.
            MessageBox.Show(oViewModel.Result.Message);
        }


        private void Notification(object sender, EventArgs e)
        {
            SettlementRecordFormPageViewModel oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // Results of save and other non-delete operations go to the alert bar; a successful
            // one also locks the form and disables both ribbon buttons.
            if (!oViewModel.IsDelete)
            {
                msgbar.Clear();
                if (oViewModel.Result.Success)
                {
                    msgbar.SetSuccessAlert(oViewModel.Result.Message);
                    oViewModel.Enabled = false;
                    customRibbon.ButtonEnabled(false, false);
                }
                else
                {
                    msgbar.SetWarningAlert(oViewModel.Result.Message);
                }
            }
            else
            {
                // A successful delete closes this page's tab and shows a toast, while a failure
                // stays on the page as a warning.
                if (oViewModel.Result.Success)
                {
                    // Removes the currently selected tab, which is assumed to be this page's own
                    // tab.
                    RemoveSelectedItemFromTabControl();
                    ShowDeletionNotification();
                }
                else
                {
                    msgbar.SetWarningAlert(oViewModel.Result.Message);
                }
            }
        }

        private async void ShowDeletionNotification()
        {
            // The toast is independent of the page, so it still appears after the tab has been
            // removed; it expires after five seconds.
            var notificationManager = new NotificationManager();
            var content = new NotificationContent
            {
                Title = "Edit. Liquidación",
                Message = "Se ha eliminado correctamente el registro",
                Type = NotificationType.Success
            };

            await notificationManager.ShowAsync(content, expirationTime: TimeSpan.FromSeconds(5));
        }

        private async Task OpenRegisterPageAsync(RazonLiquidacionViewModel razonLiquidacionViewModel, bool isNew = false)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;


            TabItem nuevoTab = new TabItem { Header = "Nueva razón de liquidación" };
            Frame frame = new Frame();
            // Hosts a settlement-reason form in a new tab, passing on this page's permission key.
            frame.Navigate(new LiquidationRatioFormPage(razonLiquidacionViewModel, isNew, Uri), UriKind.Relative);
            nuevoTab.Content = frame;

            // The tab carries a TabProperties Tag with height 280, width 600 and a path, for the
            // tab control to use.
            nuevoTab.Tag = new TabProperties() { Height = 280, Width = 600, Path = "Nueva razón de liquidación" };

            bool result = false;

            // In a MainWindow the disengage call is synchronous and always counts as success; in a
            // SecondaryWindow its awaited result decides.
            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                mainWindow.tabControl.DisengageTab(nuevoTab, false);
                result = true;
            }
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
                result = await secondaryWindow.tabSecondControl.DisengageTabAsync(nuevoTab, false);


            // On success the reason list is reloaded on a pool thread.
            if (result)
                await Task.Run(() => oViewModel.LoadRazonLiquidacion());
        }


        private void RemoveSelectedItemFromTabControl()
        {
            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                // Removes the selected tab; a MainWindow stays open even when no tabs remain.
                mainWindow.tabControl.tabControl.Items.Remove(mainWindow.tabControl.tabControl.SelectedItem);
            }
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            {
                secondaryWindow.tabSecondControl.tabControl.Items.Remove(secondaryWindow.tabSecondControl.tabControl.SelectedItem);
                // A SecondaryWindow with no tabs left is closed.
                if (secondaryWindow.tabSecondControl.tabControl.Items.Count < 1)
                    secondaryWindow.Close();
            }
        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;

            // F2, F3 and F4 act only while the form is locked, and F5 and F7 only while it is
            // editable; F3 passes the Delete button, which no branch of Btn_Click handles.
            if (e.Key == Key.F2 && !oViewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (e.Key == Key.F3 && !oViewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnDelete, e);
            }
            else if (e.Key == Key.F4 && !oViewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnEdit, e);
            }
            else if (e.Key == Key.F5 && oViewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnCancel, e);
            }
            else if (e.Key == Key.F7 && oViewModel.Enabled)
            {
                // F7 runs SaveCommand directly and only when it can execute, so unlike the Save
                // button it does not change the ribbon button states.
                if (oViewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    oViewModel.SaveCommand.Execute(null);
                }
            }
        }

        private void TextBox_LostFocus_SumTotal(object sender, RoutedEventArgs e)
        {
            SettlementRecordFormPageViewModel? oViewModel = (SettlementRecordFormPageViewModel)DataContext;
            // Recomputes all totals whenever an amount field loses focus.
            oViewModel.CalculoTotales();
        }
    }
}
