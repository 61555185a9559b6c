/*
 * Drives the form page for a single employee record, whether it is a new one or an existing one.
 * The constructor reads its EmployeeFormPageViewModel from DataContext and subscribes to the view
 * model's Notification and RefreshView events. It wires the ribbon buttons to one shared handler
 * and then starts loading the record, its lookup lists and its action list. The view model's
 * Enabled flag is the shared state that switches the form between read-only and editing: ribbon
 * clicks, keyboard shortcuts and save results all change it. Link buttons open catalog forms in
 * tabs and, once the tab reports a result, reload the matching drop-down list. After a save, the
 * page reloads any open employee list or payroll pages.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.Utilities;
using Microsoft.Win32;
using Notifications.Wpf.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using JaltaNix.UI.WPF.Pages.Nom.Payroll;
using JaltaNix.UI.WPF.Pages.Rrhh.Nationality;
using JaltaNix.UI.WPF.Pages.Rrhh.BloodType;
using JaltaNix.UI.WPF.Pages.Sis.Country;
using JaltaNix.UI.WPF.Pages.Sis.Province;
using JaltaNix.UI.WPF.Pages.Sis.City;
using JaltaNix.UI.WPF.Pages.Sis.District;
using JaltaNix.UI.WPF.Pages.Rrhh.Department;
using JaltaNix.UI.WPF.Pages.Rrhh.SchoolLevel;
using JaltaNix.UI.WPF.Pages.Rrhh.Charges;
using JaltaNix.UI.WPF.Pages.Rrhh.AFP;
using JaltaNix.UI.WPF.Pages.Rrhh.ARL;
using JaltaNix.UI.WPF.Pages.Nom.PayrollType;
using JaltaNix.UI.WPF.Pages.Rrhh.BankMaintenance;
using JaltaNix.UI.WPF.Pages.Config.CostCenter;


namespace JaltaNix.UI.WPF.Pages.Rrhh.Employee;

/// <summary>
/// Lógica de interacción para EmployeeFormPage.xaml
/// </summary>
public partial class EmployeeFormPage : Page
{
    /// <summary>
    /// Permission key given by the caller. Page_Loaded checks the ribbon permissions against it,
    /// and OpenRegisterPageAsync hands the same value to every catalog form it opens.
    /// </summary>
    string Uri = string.Empty;

    public EmployeeFormPage(NomEmpleadoViewModel nomEmpleadoViewModel, bool enabled, string uri)
    {
        InitializeComponent();

        // The cast assumes InitializeComponent has set DataContext to an
        // EmployeeFormPageViewModel. Every handler in this page makes the same cast.
        var viewModel = (EmployeeFormPageViewModel)DataContext;
        viewModel.Enabled = enabled;
        // Only the trimmed code is stored, so " E01 " becomes "E01". A null EmpCod stays null.
        viewModel.CodigoEmp = nomEmpleadoViewModel.EmpCod?.Trim();
        viewModel.Notification += Notification;
        viewModel.RefreshView += RefreshView;

        // An empty or whitespace code means a new employee, so the view model is reset before
        // LoadData runs.
        if (string.IsNullOrWhiteSpace(nomEmpleadoViewModel.EmpCod))
        {
            viewModel.New();
        }
        customRibbon.btnNew.Click += Btn_Click;
        customRibbon.btnSave.Click += Btn_Click;
        customRibbon.btnEdit.Click += Btn_Click;
        // Delete is hidden, and Btn_Click has no branch for it. The delete path in Notification
        // only runs when the view model itself sets IsDelete.
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        customRibbon.btnCancel.Click += Btn_Click;
        Uri = uri;
        // The same flag goes into both arguments. A read-only page gets (false, false) and an
        // editable one gets (true, true).
        customRibbon.ButtonEnabled(viewModel.Enabled, viewModel.Enabled);
        // Record actions only get an employee code while the form is read-only and the loaded
        // record has a non-blank code. For example, with Enabled false and EmpCod " E01 " the
        // selector returns "E01". While editing, or with no code, it returns null.
        RecordActions.For(this, EmployeeActions.For(item => (string)item)).AttachToElement(this, () => !viewModel.Enabled && viewModel.NomEmpleadoView?.EmpCod is string emp && !string.IsNullOrWhiteSpace(emp) ? emp.Trim() : null);

        // LoadData is async void, so the cursor is reset as soon as LoadData reaches its first
        // await that does not finish at once. The reset does not wait for all loading to end.
        Mouse.OverrideCursor = Cursors.Wait;
        LoadData();
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Becomes true only after the ribbon permission check in Page_Loaded has finished.
    /// </summary>
    private bool initial = false;

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // Permissions are checked with the key passed to the constructor, after the page is in the
        // visual tree.
        await customRibbon.ValidPermision(Uri);
        initial = true;
    }

    /// <summary>
    /// The steps run in order. The employee is loaded first, then the form's lookup lists, then the
    /// employee's action list. Last, CargaImagen fills in the default photo if the loaded record
    /// has none. The constructor cannot await this method because it is async void.
    /// </summary>
    private async void LoadData()
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;
        await viewModel.LoadEmployee();
        await viewModel.LoadDataForm();
        await viewModel.CargaListAcionesEmpleado();
        CargaImagen();
    }

    /// <summary>
    /// One handler serves the ribbon buttons, the calendar button and every catalog link, and it
    /// picks the branch by comparing sender references. Page_KeyDown also calls it directly,
    /// passing a ribbon button as sender.
    /// </summary>
    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;

        if (sender == customRibbon.btnNew)
        {
            // New resets the record and unlocks the form, with both ribbon flags set to true.
            viewModel.New();
            viewModel.Enabled = true;
            customRibbon.ButtonEnabled(true, true);
        }
        else if (sender == customRibbon.btnSave)
        {
            // A record with no photo gets the default image bytes before saving. A photo that is
            // already set is left untouched.
            CargaImagen();

            await viewModel.Save();
        }
        else if (sender == customRibbon.btnCancel)
        {
            // Cancel is passed null. Afterwards the form always goes back to read-only, whatever
            // the cancel did.
            await viewModel.CancelProcess(null);
            viewModel.Enabled = false;
            customRibbon.ButtonEnabled(false, false);
        }
        else if (sender == customRibbon.btnEdit)
        {
            viewModel.Enabled = true;
            // Edit unlocks the form like New does, but passes false as the second ribbon flag
            // where New passes true.
            customRibbon.ButtonEnabled(true, false);
        }

        else if (sender == calendarbtn && viewModel.NomEmpleadoView.EmpCod is not null and string code && viewModel.NomEmpleadoView.EmpNom is not null and string nomEmp)
        {
            OpenCalendar(code, nomEmp);
        }

        else if (sender == Nacionalidadlink)
        {
            // Each link opens its catalog form in a new tab with a header, height and width in
            // that order. isNew is always true, so the form starts on a blank entry.
            await OpenRegisterPageAsync(new NomNacionalidadeViewModel(), "Nueva nacionalidad", 320, 600, true);
        }
        else if (sender == sangrelink)
        {
            await OpenRegisterPageAsync(new NomTipoSangreViewModel(), "Nuevo tipo de sangre", 280, 600, true);
        }
        else if (sender == paislink)
        {
            await OpenRegisterPageAsync(new sisPaiseViewModel(), "Edit.Pais", 310, 575, true);
        }
        else if (sender == provincialink)
        {
            await OpenRegisterPageAsync(new SisProvinciumViewModel(), "Edit. Provincia", 345, 605, true);
        }
        else if (sender == ciudadlink)
        {
            await OpenRegisterPageAsync(new SisCiudadeViewModel(), "Edit. Ciudad", 355, 575, true);
        }
        else if (sender == sectorlink)
        {
            await OpenRegisterPageAsync(new SisSectorViewModel(), "Edit. Sector", 355, 575, true);
        }
        else if (sender == estudioslink)
        {
            await OpenRegisterPageAsync(new NomNivelesAcademicoViewModel(), "Nuevo nivel académico", 370, 600, true);
        }
        else if (sender == centrolink)
        {
            await OpenRegisterPageAsync(new CntrecenViewModel(), "Nuevo centro de costo", 500, 600, true);
        }
        else if (sender == afplink)
        {
            await OpenRegisterPageAsync(new NomAdmFondospViewModel(), "Nueva AFP", 280, 600, true);
        }
        else if (sender == cargolink)
        {
            await OpenRegisterPageAsync(new NomCargoViewModel(), "Nuevo cargo", 370, 600, true);
        }
        else if (sender == departamentolink)
        {
            await OpenRegisterPageAsync(new NomDepartamentoViewModel(), "Nuevo departamento", 760, 780, true);
        }
        else if (sender == arslink)
        {
            await OpenRegisterPageAsync(new NomAdmRiesgoViewModel(), "Nueva ARL", 280, 600, true);
        }
        else if (sender == tipoNominaLink)
        {
            await OpenRegisterPageAsync(new TiposNominaViewModel(), "Nuevo tipo de nómina", 760, 720, true);
        }
        else if (sender == bancolink)
        {
            await OpenRegisterPageAsync(new CxcBancoViewModel(), "Nuevo banco", 280, 600, true);
        }
    }

    #region PrivateMethods

    /// <summary>
    /// Builds a "Calendario" tab whose frame shows the month view for this employee. In the main
    /// window the tab goes through DisengageTab. In a secondary window it is added with AddTab.
    /// Under any other window nothing is shown.
    /// </summary>
    private void OpenCalendar(string code, string nomEmp)
    {
        TabItem nuevoTab = new TabItem
        {
            Header = "Calendario",
        };

        Frame frame = new Frame();
        MonthViewPage monthViewPage = new MonthViewPage(code, nomEmp);
        frame.Navigate(monthViewPage, System.UriKind.Relative);

        nuevoTab.Content = frame;
        // TabProperties in Tag carries the size for the tab host, here 300 high by 500 wide.
        nuevoTab.Tag = new TabProperties
        {
            Height = 300,
            Width = 500
        };

        MainWindow? mainWindow = Window.GetWindow(this) as MainWindow;
        if (mainWindow != null)
        {
            mainWindow.tabControl.DisengageTab(nuevoTab, false);
            // Returning here keeps a page hosted in the main window from also trying the
            // secondary-window path.
            return;
        }

        SecondaryWindow? secondWindow = Window.GetWindow(this) as SecondaryWindow;
        if (secondWindow != null)
        {
            secondWindow.tabSecondControl.AddTab(nuevoTab, false, null);
        }
    }

    /// <summary>
    /// Fills in a default photo only when the loaded record exists and has no image. It reads
    /// Assets/user.png under the current directory. Any existing image, or a null NomEmpleadoView,
    /// is left as it is.
    /// </summary>
    private void CargaImagen()
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;
        try
        {
            if (viewModel.NomEmpleadoView != null)
            {
                if (viewModel.NomEmpleadoView.EmpImagen == null)
                {
                    string FotoPath = Path.Combine(Environment.CurrentDirectory, "Assets", "user.png");
                    FotoPath = FotoPath.Replace("\\bin\\Debug\\net8.0-windows", "");
                    byte[] data = File.ReadAllBytes(FotoPath);

                    MemoryStream ms = null;
                    ms = new MemoryStream(data);

                    // The raw file bytes are what goes into the record. The page always works with
                    // images as byte arrays.
                    viewModel.NomEmpleadoView.EmpImagen = data;
                }
            }
        }
        catch (Exception ex)
        {
            // Read failures, such as a missing file, are shown in a message box and are not
            // rethrown. The record then keeps a null image.
            MessageBox.Show("Ha ocurrido un error: " + ex.Message);
        }
    }

    /// <summary>
    /// Shared handler for the pick-image and delete-image buttons. The pick path offers PNG files
    /// first, with an all-files option, and allows one file only.
    /// </summary>
    private void BtnImg_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;
        if (sender == BtnImg)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Archivo de imagen (.png)|*.png|All Files (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = false
            };

            if (openFileDialog.ShowDialog() == true)
            {
                try
                {
                    // The file is built into a frozen BitmapImage before its bytes are stored. Any
                    // exception from that, or from reading the file, goes to the catch below.
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(openFileDialog.FileName);
                    bitmap.EndInit();
                    bitmap.Freeze();

                    // The same file bytes are stored twice: on the record here, and on the view
                    // model's own EmpImagen a few lines below.
                    viewModel.NomEmpleadoView.EmpImagen = File.ReadAllBytes(openFileDialog.FileName);

                    if (File.Exists(openFileDialog.FileName))
                    {
                        byte[] data = File.ReadAllBytes(openFileDialog.FileName);
                        viewModel.EmpImagen = data;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error al cargar la imagen: {ex}");
                }
            }
        }
        else if (sender == BtnDeleteImg)
        {
            // Clearing the image sets it to null. The next Save click then puts the default photo
            // back through CargaImagen.
            viewModel.NomEmpleadoView.EmpImagen = null;
        }
    }

    /// <summary>
    /// Handles the view model's Notification event by reading viewModel.Result. Save results go to
    /// the message bar, and a success also locks the form. Delete results close the tab on success
    /// or show a warning on failure.
    /// </summary>
    private void Notification(object sender, EventArgs e)
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;

        if (!viewModel.IsDelete)
        {
            msgbar.Clear();
            if (viewModel.Result.Success)
            {
                // The message stays for 3 and a warning for 5, in the units SetSuccessAlert and
                // SetWarningAlert use.
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                viewModel.Enabled = false;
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
    /// Removes whichever tab is currently selected in the host window. In a secondary window,
    /// removing the last tab also closes the window.
    /// </summary>
    private void RemoveSelectedItemFromTabControl()
    {
        // buscar en ventana principal ( TabControl )
        MainWindow? mainWindow = Window.GetWindow(this) as MainWindow;
        if (mainWindow != null)
        {
            mainWindow.tabControl.tabControl.Items.Remove(mainWindow.tabControl.tabControl.SelectedItem);
            return;
        }

        // buscar en ventana secundario ( TabControl )
        SecondaryWindow? secondaryWindow = Window.GetWindow(this) as SecondaryWindow;
        if (secondaryWindow != null)
        {
            secondaryWindow.tabSecondControl.tabControl.Items.Remove(secondaryWindow.tabSecondControl.tabControl.SelectedItem);
            if (secondaryWindow.tabSecondControl.tabControl.Items.Count < 1)
                secondaryWindow.Close();
        }
    }

    /// <summary>
    /// Shows a toast for five seconds. It is async void, so RemoveSelectedItemFromTabControl's
    /// caller does not wait for it.
    /// </summary>
    private async void ShowDeletionNotification()
    {
        var notificationManager = new NotificationManager();
        var notificationContent = new NotificationContent
        {
            Title = "Empleados",
            Message = "Se ha eliminado correctamente el registro",
            Type = NotificationType.Success
        };
        await notificationManager.ShowAsync(notificationContent, null, TimeSpan.FromSeconds(5));
    }

    /// <summary>
    /// Lists the active company's employees in a modal search window, ordered by code. It reads
    /// every employee through a new JaltanixContext, filters on SharedData.CiaCodigo, and maps each
    /// one to code, name, surname and address, trimmed.
    /// </summary>
    private async void SearchEmployee()
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;

        // Fuente de datos para el desplegable
        JaltanixContext jaltanixContext = new JaltanixContext();
        ObservableCollection<NomEmpleado> sourceCodigoAsiento = new ObservableCollection<NomEmpleado>(jaltanixContext.NomEmpleados);

        var columns = new List<GenericColumn>
        {
            new GenericColumn("EmpCod", "Codigo", true),
            new GenericColumn("EmpNombres", "Nombre", true),
            new GenericColumn("EmpApellido", "Apellido", true),
            new GenericColumn("EmpDir", "Direccion", true),
        };

        var data = CollectionViewSource.GetDefaultView(CollectionViewSource.GetDefaultView(sourceCodigoAsiento).OfType<NomEmpleado>().ToList()
            .OrderBy(x => x.EmpCod).Where(x => x.CiaCodigo == SharedData.CiaCodigo).Select(employee => new
            {
                Codigo = employee.EmpCod,
                Nombre = employee.EmpNombres?.Trim(),
                Apellido = employee.EmpApellidos?.Trim(),
                Direccion = employee.EmpDir?.Trim()
            }));

        var result = new GenericSearchWindow("Consulta de empleado", data, columns, 800, 450);
        result.ShowDialog();

        if (result.DialogResult == true)
        {
            // The chosen row is an anonymous type, so its Codigo is read through dynamic.
            var code = (string)((dynamic)result.selectedItem).Codigo;
            // SingleOrDefault throws if more than one employee of the company has this code. No
            // match leaves the form unchanged.
            var employee = sourceCodigoAsiento.SingleOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo && a.EmpCod == code);
            if (employee is not null)
            {
                // Reloads the linked data for the chosen code first, then its action list. Only
                // after that are CodigoEmp and the default photo applied.
                await viewModel.ReloadLinkData(code);
                await viewModel.CargaListAcionesEmpleado();

                viewModel.CodigoEmp = code.Trim();
                CargaImagen();
            }
        }
    }

    /// <summary>
    /// Handles the view model's RefreshView event. It reloads an open employee list page and an
    /// open payroll page, but only if each one's window is still among the application's windows.
    /// </summary>
    public async void RefreshView(object sender, EventArgs e)
    {
        var viewPage = GetViewPageContext();
        if (viewPage is not null)
        {
            if (Application.Current.Windows.OfType<SecondaryWindow>().Any(x => x == Window.GetWindow(viewPage))
                || Application.Current.Windows.OfType<MainWindow>().Any(x => x == Window.GetWindow(viewPage)))
            {

                var viewPageViewModel = (EmployeeViewPageViewModel)viewPage.DataContext;
                await viewPageViewModel.Load();
            }
        }

        var payrollView = GetPayrollViewPageContext();
        if (payrollView is not null)
        {
            if (Application.Current.Windows.OfType<SecondaryWindow>().Any(x => x == Window.GetWindow(payrollView))
                || Application.Current.Windows.OfType<MainWindow>().Any(x => x == Window.GetWindow(payrollView)))
            {
                var payrollViewModel = (PayrollViewPageViewModel)payrollView.DataContext;
                // The payroll reload runs on a thread-pool thread. The employee list reload above
                // runs on the calling thread.
                await Task.Run(payrollViewModel.LoadData);
            }
        }
    }

    /// <summary>
    /// Picks the first secondary window with an EmployeeViewPage in any of its tab frames, and
    /// falls back to the main window. It returns the first such page in that window's tabs, or null
    /// when no window has one. Because OfType never yields null, the Any check amounts to "at least
    /// one exists".
    /// </summary>
    private EmployeeViewPage? GetViewPageContext()
    {
        // Obtener la ventana Secundaria
        SecondaryWindow? secondWindow = Application.Current.Windows
            .OfType<SecondaryWindow>()
            .FirstOrDefault(window => window.tabSecondControl.tabControl.Items
                .OfType<TabItem>()
                .Select(tab => tab.Content)
                .OfType<Frame>()
                .Select(frame => frame.Content)
                .OfType<EmployeeViewPage>()
                .Any(s => s != null));

        // Obtener la ventana Principal
        MainWindow? mainWindow = Application.Current.Windows
            .OfType<MainWindow>()
            .FirstOrDefault(window => window.tabControl.tabControl.Items
                .OfType<TabItem>()
                .Select(tab => tab.Content)
                .OfType<Frame>()
                .Select(frame => frame.Content)
                .OfType<EmployeeViewPage>()
                .Any(s => s != null));

        // A secondary window is preferred over the main window even when both host a list page.
        CustomTabControl? tabSecondControl = secondWindow != null ? secondWindow.tabSecondControl : mainWindow?.tabControl;

        if (tabSecondControl is null)
            return null;

        return tabSecondControl.tabControl.Items
                 .OfType<TabItem>()
                 .Select(tab => tab.Content)
                 .OfType<Frame>()
                 .Select(frame => frame.Content)
                 .OfType<EmployeeViewPage>().FirstOrDefault();
    }

    /// <summary>
    /// Same search as GetViewPageContext, but for PayrollViewPage: secondary windows first, then
    /// the main window, then the first matching page in that window's tabs, or null.
    /// </summary>
    private PayrollViewPage? GetPayrollViewPageContext()
    {
        // Obtener la ventana Secundaria
        SecondaryWindow? secondWindow = Application.Current.Windows
            .OfType<SecondaryWindow>()
            .FirstOrDefault(window => window.tabSecondControl.tabControl.Items
                .OfType<TabItem>()
                .Select(tab => tab.Content)
                .OfType<Frame>()
                .Select(frame => frame.Content)
                .OfType<PayrollViewPage>()
                .Any(s => s != null));

        // Obtener la ventana Principal
        MainWindow? mainWindow = Application.Current.Windows
            .OfType<MainWindow>()
            .FirstOrDefault(window => window.tabControl.tabControl.Items
                .OfType<TabItem>()
                .Select(tab => tab.Content)
                .OfType<Frame>()
                .Select(frame => frame.Content)
                .OfType<PayrollViewPage>()
                .Any(s => s != null));

        CustomTabControl? tabSecondControl = secondWindow != null ? secondWindow.tabSecondControl : mainWindow?.tabControl;

        if (tabSecondControl is null)
            return null;

        return tabSecondControl.tabControl.Items
                 .OfType<TabItem>()
                 .Select(tab => tab.Content)
                 .OfType<Frame>()
                 .Select(frame => frame.Content)
                 .OfType<PayrollViewPage>().FirstOrDefault();
    }

    /// <summary>
    /// Manejador de evento ScrollViewer PreviewMouseWheel
    /// </summary>
    private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // Obtener el ScrollViewer que generó el evento
        var scrollViewer = (ScrollViewer)sender;

        // Determinar la dirección del scroll
        if (e.Delta < 0)
        {
            // Scroll hacia abajo
            scrollViewer.LineDown();
        }
        else
        {
            // Scroll hacia arriba
            scrollViewer.LineUp();
        }

        // Marcar el evento de la rueda del mouse como manejado
        e.Handled = true;
    }

    /// <summary>
    /// Rejects any typed text that contains a character other than 0–9. For example, "7" is
    /// accepted and "-" or "," is blocked.
    /// </summary>
    private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
    {
        Regex regex = new Regex("[^0-9]+");
        e.Handled = regex.IsMatch(e.Text);
    }

    private void DecimalValidationTextBox(object sender, TextCompositionEventArgs e)
    {
        // Builds the text the box would hold by inserting the typed text at the caret. Selected
        // text is not removed first. The input is accepted when the result is digits with at most
        // one dot. For example, "12" plus "." gives "12." and passes, while "12." plus "." gives
        // "12.." and is blocked.
        Regex regex = new Regex("^[.][0-9]+$|^[0-9]*[.]{0,1}[0-9]*$");
        e.Handled = !regex.IsMatch((sender as TextBox).Text.Insert((sender as TextBox).SelectionStart, e.Text));
    }

    #endregion PrivateMethods

    #region Utils

    /// <summary>
    /// Opens the catalog form that matches the runtime type of viewModel, each form getting this
    /// page's Uri and isNew. If the tab host returns true, the matching list on this page's view
    /// model is reloaded so the drop-downs show the new entry.
    /// </summary>
    private async Task OpenRegisterPageAsync(object viewModel, string header, int height = 0, int width = 0, bool isNew = false)
    {
        var viewData = (EmployeeFormPageViewModel)DataContext;
        TabItem nuevoTab = new TabItem
        {
            Header = header
        };

        Frame frame = new Frame();
        switch (viewModel)
        {
            case NomNacionalidadeViewModel nomNacionalidadeViewModel:
                frame.Navigate(new NationalityFormPage(nomNacionalidadeViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            case NomTipoSangreViewModel nomTipoSangreViewModel:
                frame.Navigate(new BloodTypeFormPage(nomTipoSangreViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            case sisPaiseViewModel sisPais:
                frame.Navigate(new CountryFormPage(sisPais, isNew, Uri), System.UriKind.Relative);
                break;
            case SisProvinciumViewModel provincium:
                frame.Navigate(new ProvidenceFormPage(provincium, isNew, Uri), System.UriKind.Relative);
                break;
            case SisCiudadeViewModel ciudadeViewModel:
                frame.Navigate(new CityFormPage(ciudadeViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            case SisSectorViewModel sisSector:
                frame.Navigate(new DistrictFormPage(sisSector, isNew, Uri), System.UriKind.Relative);
                break;
            case NomNivelesAcademicoViewModel nomNiveles:
                frame.Navigate(new SchoolLevelFormPage(nomNiveles, isNew, Uri), System.UriKind.Relative);
                break;
            case CntrecenViewModel cntrecenViewModel:
                frame.Navigate(new CostCenterFormPage(cntrecenViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            case NomAdmFondospViewModel nomAdmFondosp:
                frame.Navigate(new AFPFormPage(nomAdmFondosp, isNew, Uri), System.UriKind.Relative);
                break;
            case NomAdmRiesgoViewModel nomAdmRiesgo:
                frame.Navigate(new ARLFormPage(nomAdmRiesgo, isNew, Uri), System.UriKind.Relative);
                break;
            case NomCargoViewModel nomCargo:
                frame.Navigate(new ChargeFormPage(nomCargo, isNew, Uri), System.UriKind.Relative);
                break;
            case NomDepartamentoViewModel nomDepartamentoViewModel:
                frame.Navigate(new DepartmentsFormPage(nomDepartamentoViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            case TiposNominaViewModel tiposNominaViewModel:
                frame.Navigate(new PayrollTypeFormPage(tiposNominaViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            case CxcBancoViewModel cxcBancoViewModel:
                frame.Navigate(new BankMaintenanceFormPage(cxcBancoViewModel, isNew, Uri), System.UriKind.Relative);
                break;
            // An unknown view model type only sets a message on Result and returns without opening
            // anything or raising a notification.
            default:
                viewData.Result.Message = "No es posible abrir este formulario";
                return;
        }

        nuevoTab.Content = frame;
        // Height and width go to the tab host through TabProperties. Their defaults of 0 apply
        // when the caller leaves them out.
        nuevoTab.Tag = new TabProperties
        {
            Height = height,
            Width = width
        };

        // Stays false when the page is hosted in neither window type, so no list is reloaded.
        bool result = false;

        Window window = Window.GetWindow(this);
        MainWindow? mainWindow = window as MainWindow;
        if (mainWindow != null)
        {
            // DisengageTab returns nothing here, so in the main window the list is always reloaded
            // after the call.
            mainWindow.tabControl.DisengageTab(nuevoTab, false);
            result = true;
        }
        else
        {
            window = Window.GetWindow(this);
            SecondaryWindow? secondaryWindow = window as SecondaryWindow;
            if (secondaryWindow != null)
                result = await secondaryWindow.tabSecondControl.DisengageTabAsync(nuevoTab, false);
        }

        if (result)
        {
            // Each reload runs on a thread-pool thread through Task.Run, one case for each form
            // type opened above.
            switch (viewModel)
            {
                case NomNacionalidadeViewModel:
                    await Task.Run(() => viewData.ListNacionalidad());
                    break;
                case NomTipoSangreViewModel:
                    await Task.Run(() => viewData.ListTipoSangre());
                    break;
                case sisPaiseViewModel:
                    await Task.Run(() => viewData.ListSisPais());
                    break;
                case SisProvinciumViewModel:
                    await Task.Run(() => viewData.ListSisPais());
                    break;
                case SisCiudadeViewModel:
                    await Task.Run(() => viewData.ListSisPais());
                    break;
                case SisSectorViewModel:
                    await Task.Run(() => viewData.ListSisPais());
                    break;
                case NomNivelesAcademicoViewModel:
                    await Task.Run(() => viewData.ListNomNivelAcademico());
                    break;
                case CntrecenViewModel:
                    await Task.Run(() => viewData.ListCntrecen());
                    break;
                case NomAdmFondospViewModel:
                    await Task.Run(() => viewData.ListnomAdmFondosp());
                    break;
                case NomAdmRiesgoViewModel:
                    await Task.Run(() => viewData.ListNomAdmRiesgo());
                    break;
                case NomCargoViewModel:
                    await Task.Run(() => viewData.ListNomCargo());
                    break;
                case NomDepartamentoViewModel:
                    await Task.Run(() => viewData.ListNomDepartamento());
                    break;
                case TiposNominaViewModel:
                    await Task.Run(() => viewData.ListTiposNomina());
                    break;
                case CxcBancoViewModel:
                    await Task.Run(() => viewData.ListCxcBanco());
                    break;
                default:
                    return;
            }
        }
    }

    /// <summary>
    /// Keyboard shortcuts that follow the Enabled flag. F2 (new) and F4 (edit) work only while
    /// read-only. F5 (cancel) and F7 (save) work only while editing.
    /// </summary>
    private void Page_KeyDown(object sender, KeyEventArgs e)
    {
        var viewModel = (EmployeeFormPageViewModel)DataContext;
        // Keys are acted on only when the event came from a UIElement.
        if (e.OriginalSource is UIElement uiElement)
        {

            if (e.Key == System.Windows.Input.Key.F2 && !viewModel.Enabled)
            {
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (e.Key == System.Windows.Input.Key.F4 && !viewModel.Enabled)
            {
                Btn_Click(customRibbon.btnEdit, e);
            }
            else if (e.Key == System.Windows.Input.Key.F5 && viewModel.Enabled)
            {
                Btn_Click(customRibbon.btnCancel, e);
            }
            else if (e.Key == System.Windows.Input.Key.F7 && viewModel.Enabled)
            {
                // F7 uses the view model's SaveCommand, guarded by CanExecute, instead of going
                // through Btn_Click.
                if (viewModel.SaveCommand.CanExecute(null))
                {
                    viewModel.SaveCommand.Execute(null);
                }
            }
        }
    }

    #endregion Utils
}
