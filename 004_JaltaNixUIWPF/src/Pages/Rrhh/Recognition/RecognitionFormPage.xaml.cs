/*
 * Drives the WPF form for creating, viewing, editing, deleting and printing one recognition
 * record, with a RecognitionFormPageViewModel taken from the XAML DataContext holding the record
 * and commands. The constructor fills the view model from the passed record, subscribes to its
 * Notification and RefreshView events, wires the ribbon buttons and starts loading the record, its
 * employee and the lookup lists. Ribbon clicks and function keys all go through Btn_Click, which
 * toggles IsEnabled and the ribbon state together. Employees are chosen from a search window or by
 * typing a code, and records are reopened by id. After a save or delete, the page updates its
 * message bar or tab and reloads any open RecognitionViewPage.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities;
using JaltaNix.Utilities.Enums;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Recognition
{
    /// <summary>
    /// Lógica de interacción para RecognitionFormPage.xaml
    /// </summary>
    public partial class RecognitionFormPage : Page
    {
        ICollectionView dataId;
        /// <summary>
        /// Permission key for the ribbon check in Page_Loaded, also passed on to the motive form
        /// opened from this page.
        /// </summary>
        private string Uri = string.Empty;

        /// <summary>
        /// isNew decides whether the form opens editable. The record's Id is copied to IdReco
        /// before Reload so the load calls below use it.
        /// </summary>
        public RecognitionFormPage(ReconocimientoViewModel ReconocimientoViewModel, bool isNew, string uri)
        {
            InitializeComponent();
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            viewModel.IsEnabled = isNew;
            viewModel.IdReco = ReconocimientoViewModel.Id;
            viewModel.ReconocimientoView = ReconocimientoViewModel;
            viewModel.Notification += Notification;
            viewModel.RefreshView += RefreshView;
            viewModel.Reload();

            customRibbon.btnNew.Click += Btn_Click;
            customRibbon.btnSave.Command = viewModel.SaveCommand;
            customRibbon.btnEdit.Click += Btn_Click;
            customRibbon.btnDelete.Click += Btn_Click;
            customRibbon.btnCancel.Click += Btn_Click;
            // Cancel has both a Click handler and ReloadCommand, so one click reloads the data and
            // also locks the form through Btn_Click.
            customRibbon.btnCancel.Command = viewModel.ReloadCommand;
            customRibbon.BtnPrint.Visibility = Visibility.Visible;
            customRibbon.BtnPrint.Click += Btn_Click;
            // New records get ButtonEnabled(true, true); the Edit button later uses (true, false),
            // the only difference between the two editable states.
            if (viewModel.IsEnabled) customRibbon.ButtonEnabled(true, true); else customRibbon.ButtonEnabled(false, false);

            this.Uri = uri;
            Mouse.OverrideCursor = Cursors.Wait;
            // ReloadData is async void, so the wait cursor is cleared as soon as it yields at its
            // first incomplete await, not when loading finishes.
            ReloadData(viewModel);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Runs after the constructor has stored Uri, so the permission check sees the value passed
        /// in.
        /// </summary>
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(Uri);
        }

        /// <summary>
        /// Loads the record by IdReco first, then its employee and the employee list. Motives are
        /// fetched only when the list is null or empty, so a list already filled is kept.
        /// </summary>
        private async void ReloadData(RecognitionFormPageViewModel viewModel)
        {
            await viewModel.LoadRecognitionComplete(viewModel.IdReco);
            await viewModel.LoadEmployee();
            await viewModel.ListEmployee();
            if (viewModel.MotivoViewList == null || viewModel.MotivoViewList.Count < 1) await viewModel.ListMotivo();
        }

        /// <summary>
        /// Shared handler for ribbon buttons, the two search links, the add-motive link and the
        /// F-key shortcuts, told apart by comparing sender with each control.
        /// </summary>
        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            if (sender == customRibbon.btnNew)
            {
                // A fresh ReconocimientoViewModel replaces the record, and the three employee
                // display boxes are cleared by hand.
                viewModel.ReconocimientoView = new ReconocimientoViewModel();
                viewModel.IsEnabled = true;
                customRibbon.ButtonEnabled(true, true);
                nombreTextBox.Clear();
                cargoTextBox.Clear();
                departamentoTextBox.Clear();
            }
            else if (sender == customRibbon.btnCancel)
            {
                viewModel.IsEnabled = false;
                customRibbon.ButtonEnabled(false, false);
            }
            else if (sender == customRibbon.btnEdit)
            {
                viewModel.IsEnabled = true;
                customRibbon.ButtonEnabled(true, false);
            }
            else if (sender == EmpleadoHyperLink)
            {
                SearchEmployee();
            }
            else if (sender == idLink)
            {
                SearchId(sender);
            }
            else if (sender == addlink)
            {
                // A new MotivoViewModel opens the motive form in create mode; the motive list is
                // reloaded afterwards if the tab was opened.
                await OpenRegisterPageAsync(new MotivoViewModel(), isNew: true);
            }
            else if (sender == customRibbon.BtnPrint)
            {
                PrintDetail();
            }
            else if (sender == customRibbon.btnDelete)
            {
                var result = new CustomMessageBox(MessageType.Advertencia, DialogType.YesNo, "¿Desea eliminar este Registro?").ShowDialog();
                // A closed dialog (null) does nothing. Yes runs DeleteCommand with the view model
                // as its parameter, and the Notification handler then reacts to the result.
                if (result != null) { if ((bool)result) viewModel.DeleteCommand.Execute(viewModel); else return; }
            }
        }
        /// <summary>
        /// A null ReportData is taken to mean the record is not saved, and a warning is shown
        /// instead of a report.
        /// </summary>
        private async void PrintDetail()
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            DataTable? data = await viewModel.ReportData();
            if (data == null)
            {
                new CustomMessageBox(MessageType.Advertencia, DialogType.Yes, "Debe guardar el registro antes de generar el reporte").ShowDialog();
                return;
            }

            // The data is written to CSV under the same name as the report before the external
            // report program is started.
            FunctionCsv.ToExportCsv(data, "RecognitionDetailReport");

            // The report program is looked for in the application's base directory.
            string reportsAppPath = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";
            string[] arguments =
            {
                "Rrhh\\Detailed\\RecognitionDetailReport",
                SharedData.NombreCompany.Trim(),
                SharedData.AddressCompany.Trim(),
                SharedData.RNC.Trim(),
                SharedData.Tels.Trim(),
                SharedData.Nombre.Trim(),
                "RecognitionDetail", "RecognitionDetailReport",
                "", "", "", "",
                "", "*"
            };

            var startInfo = new ProcessStartInfo(reportsAppPath);
            // ArgumentList passes each entry as its own argument, so values with spaces, such as
            // company names, stay whole.
            foreach (string argument in arguments) startInfo.ArgumentList.Add(argument);

            Process.Start(startInfo);
        }
        /// <summary>
        /// Only a dialog closed with true and a non-null selection changes the form; the code box
        /// and the record's employee are then set together.
        /// </summary>
        private void SearchEmployee()
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            var searchWindow = new EmployeeConsultationWindow();
            if (searchWindow.ShowDialog().GetValueOrDefault())
            {
                var compSelected = searchWindow.SelectedEmployee;
                if (compSelected is null) return;
                codigo_empleadoTextBox.Text = compSelected.EmpCod;
                viewModel.ReconocimientoView.NomEmpleado = compSelected;
            }
        }
        /// <summary>
        /// Looks up the employee by the current company code, trimming both sides. A typed "0012"
        /// matches a stored "0012  ", and the stored code is then written back to the box as it is.
        /// </summary>
        private void ValidatingSearchCode(string code, object sender)
        {
            // Each lookup creates its own JaltanixContext.
            var context = new JaltanixContext();
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            var employee = context.NomEmpleados.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod.Trim() == code.Trim());
            if (employee != null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // A match assigns the employee to the record before the code is written back,
                // keeping any reason, date or note typed so far.
                viewModel.ReconocimientoView.NomEmpleado = new Mapper(AutoMapperConfig.CreateMap()).Map<NomEmpleadoViewModel>(employee);
                codigo_empleadoTextBox.Text = employee.EmpCod;
                Mouse.OverrideCursor = null;
            }
            else
            {
                // No match clears the record's employee, and UpdateControls below then empties the
                // text box.
                viewModel.ReconocimientoView.NomEmpleado = null;
            }
            UpdateControls(sender as TextBox, employee);
        }
        /// <summary>
        /// Empty text skips the lookup, so clearing the box leaves the record's current employee
        /// unchanged.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateControls(sender as TextBox);
        }

        /// <summary>
        /// Clears the box only when no employee was found, so an unknown code does not stay on
        /// screen.
        /// </summary>
        private void UpdateControls(TextBox txtBox, NomEmpleado employee)
        {
            if (txtBox is null) return;
            if (employee == null)
                txtBox.Text = string.Empty;
        }

        private void UpdateControls(TextBox txtBox)
        {
            if (txtBox is null) return;
            if (!string.IsNullOrEmpty(txtBox.Text))
            {
                ValidatingSearchCode(txtBox.Text.Trim(), txtBox);
            }
        }
        /// <summary>
        /// Reopens an existing record by id: the search window lists rows from GetData, and the
        /// chosen IdReco is then fetched again from the database.
        /// </summary>
        async void SearchId(object sender)
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            Mapper mapper = new(AutoMapperConfig.CreateMap());
            var context = new JaltanixContext();
            var columns = new List<GenericColumn>() {
                    new GenericColumn("EmpCod", "Codigo", true),
                    new GenericColumn("EmpNombres", "Nombre", true),
                    new GenericColumn("EmpApellido", "Apellido", true),
                    new GenericColumn("EmpDir", "Direccion", true)
                };
            var data = GetData(context);
            GenericSearchWindow searchQuote = new GenericSearchWindow("Consulta de Reconocimiento", data, columns, windowWidth: 800, windowHeight: 450);
            searchQuote.ShowDialog();
            if (searchQuote.DialogResult.HasValue && searchQuote.DialogResult.Value)
            {
                var id = (int)searchQuote.selectedItem.IdReco;
                // The lookup is limited to the current company, so an id from another company
                // leaves the form unchanged.
                var searchData = context.Reconocimientos.SingleOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo && a.Id == id);
                if (searchData is not null)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    viewModel.IdReco = searchData.Id;
                    viewModel.ReconocimientoView = new ReconocimientoViewModel();
                    viewModel.ReconocimientoView = mapper.Map<ReconocimientoViewModel>(searchData);
                    // EmpCod is trimmed after mapping, before LoadEmployee uses it to load the
                    // employee.
                    viewModel.ReconocimientoView.EmpCod = searchData.EmpCod.Trim();
                    await viewModel.LoadEmployee();
                    Mouse.OverrideCursor = null;
                }
            }
        }

        /// <summary>
        /// Finds an open recognition list page. Secondary windows are searched before the main
        /// window, and the first such page in the chosen window's tabs is returned, or null if none
        /// is open.
        /// </summary>
        private RecognitionViewPage GetViewPageContext()
        {
            var window1 = Application.Current.Windows
                .OfType<SecondaryWindow>()
                .FirstOrDefault(window => window.tabSecondControl.tabControl.Items
                    .OfType<TabItem>()
                    .Select(tab => tab.Content)
                    .OfType<Frame>()
                    .Select(frame => frame.Content)
                    .OfType<RecognitionViewPage>()
                    .Any(s => s != null));

            var window2 = Application.Current.Windows
                .OfType<MainWindow>()
                .FirstOrDefault(window => window.tabControl.tabControl.Items
                    .OfType<TabItem>()
                    .Select(tab => tab.Content)
                    .OfType<Frame>()
                    .Select(frame => frame.Content)
                    .OfType<RecognitionViewPage>()
                    .Any(s => s != null));

            var control = ((window1 is not null) ? window1.tabSecondControl : (window2 is not null) ? window2.tabControl : null);
            if (control is null) return null;

            return control.tabControl.Items
                .OfType<TabItem>()
                .Select(tab => tab.Content)
                .OfType<Frame>()
                .Select(frame => frame.Content)
                .OfType<RecognitionViewPage>()
                .FirstOrDefault();
        }
        /// <summary>
        /// Does nothing unless a list page is found whose window is an open SecondaryWindow or
        /// MainWindow. Otherwise its LoadData runs on a thread-pool thread through Task.Run.
        /// </summary>
        public async void RefreshView(object? sender, EventArgs e)
        {
            var viewPage = GetViewPageContext();
            if (viewPage is null || !Application.Current.Windows.OfType<SecondaryWindow>().Any(x => x == Window.GetWindow(viewPage)) && !Application.Current.Windows.OfType<MainWindow>().Any(x => x == Window.GetWindow(viewPage))) return;
            RecognitionViewPageViewModel? viewPageViewModel = (RecognitionViewPageViewModel)viewPage.DataContext;
            await Task.Run(() => viewPageViewModel.LoadData());
        }
        /// <summary>
        /// Handler for the view model's Notification event. IsDelete picks the branch, and Result
        /// gives the outcome and message.
        /// </summary>
        private void Notification(object? sender, EventArgs e)
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            if (!viewModel.IsDelete)
            {
                msgbar.Clear();
                if (viewModel.Result.Success)
                {
                    // A successful save shows the message with duration 3, against 5 for warnings,
                    // and locks the form and ribbon again.
                    msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                    viewModel.IsEnabled = false;
                    customRibbon.ButtonEnabled(false, false);
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
            else
            {
                if (viewModel.Result.Success)
                {
                    // After a successful delete the selected tab is removed and a notification
                    // toast is shown.
                    RemoveSelectedItemFromTabControl();
                    ShowDeletionNotification();
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }

        }

        /// <summary>
        /// Removes the tab that is selected in the host window. A secondary window with no tabs
        /// left is closed.
        /// </summary>
        private void RemoveSelectedItemFromTabControl()
        {
            if (Window.GetWindow(this) is MainWindow window1)
            {
                window1.tabControl.tabControl.Items.Remove(window1.tabControl.tabControl.SelectedItem);
            }
            else if (Window.GetWindow(this) is SecondaryWindow window2)
            {
                window2.tabSecondControl.tabControl.Items.Remove(window2.tabSecondControl.tabControl.SelectedItem);
                if (window2.tabSecondControl.tabControl.Items.Count < 1) window2.Close();
            }
        }
        private async void ShowDeletionNotification()
        {
            Notifications.Wpf.Core.NotificationManager notificationManager = new();
            var content = new Notifications.Wpf.Core.NotificationContent
            {
                Title = "Reconocimiento",
                Message = "Se ha eliminado correctamente el registro",
                Type = Notifications.Wpf.Core.NotificationType.Success,
            };
            // The toast expires after five seconds.
            await notificationManager.ShowAsync(content, expirationTime: TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// Opens MotiveFormPage in a new 300 by 370 tab detached from the host window.
        /// </summary>
        private async Task OpenRegisterPageAsync(MotivoViewModel motivoViewModel, bool isNew = false)
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;

            TabItem nuevoTab = new() { Header = "Edit. Motivo" };
            Frame frame = new();
            frame.Navigate(new MotiveFormPage(motivoViewModel, isNew, this.Uri), UriKind.Relative);
            nuevoTab.Content = frame;
            nuevoTab.Tag = new TabProperties() { Height = 300, Width = 370 };
            bool result = false;

            Window window = Window.GetWindow(this);
            if (window is MainWindow mainWindow)
            {
                // The main window's DisengageTab is synchronous, so result is set to true straight
                // away; in a secondary window the awaited DisengageTabAsync supplies it.
                mainWindow.tabControl.DisengageTab(nuevoTab, false);
                result = true;
            }
            else
            {
                window = Window.GetWindow(this);
                if (window is SecondaryWindow secondaryWindow) result = await secondaryWindow.tabSecondControl.DisengageTabAsync(nuevoTab, false);
            }
            // The motive list is reloaded on a thread-pool thread once the tab has been opened.
            if (result) await Task.Run(() => viewModel.ListMotivo());
        }

        /// <summary>
        /// F2, F3 and F4 act only while the form is locked; F5 and F7 act only while it is
        /// editable. F11 prints in either state.
        /// </summary>
        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (RecognitionFormPageViewModel)DataContext;
            if (e.Key == System.Windows.Input.Key.F2 && !viewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (e.Key == Key.F3 && !viewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnDelete, e);
            }
            else if (e.Key == Key.F4 && !viewModel.Enabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnEdit, e);
            }
            else if (e.Key == Key.F5 && viewModel.Enabled)
            {
                if (viewModel.ReloadCommand.CanExecute(null))
                {
                    e.Handled = true;
                    // The key path runs ReloadCommand itself, then calls the Cancel branch to lock
                    // the form, the same pair of steps a click on the Cancel button triggers.
                    viewModel.ReloadCommand.Execute(null);
                    Btn_Click(customRibbon.btnCancel, e);
                }
            }
            else if (e.Key == Key.F7 && viewModel.Enabled)
            {
                if (viewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    // Save goes straight to SaveCommand. The form is locked again only through the
                    // Notification handler on success.
                    viewModel.SaveCommand.Execute(null);
                }
            }
            else if (e.Key == Key.F11)
            {
                e.Handled = true;
                Btn_Click(customRibbon.BtnPrint, e);
            }
        }
    }
}
