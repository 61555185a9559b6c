/*
 * Code-behind for a payroll report page that exports the view model's filtered data to a CSV file
 * and starts an external report viewer executable with arguments naming that file. Hyperlinks open
 * dialogs for picking an employee, cost centers or departments, and text boxes check typed codes
 * when they lose focus. Every handler reads the GeneralPayrollReportsPageViewModel from
 * DataContext, so DataContext must already hold that type once InitializeComponent returns, or the
 * casts throw. The view model's Notification event is the only path by which its Result reaches
 * the message bar.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.Reports;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using JaltaNix.Utilities.ListModule;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace JaltaNix.UI.WPF.Pages.Nom.Reportes;

/// <summary>
/// Interaction logic for GeneralPayrollReportsPage.xaml
/// </summary>
public partial class GeneralPayrollReportsPage : Page
{

    public GeneralPayrollReportsPage()
    {
        InitializeComponent();

        customRibbon.GrupoArchivo.Visibility = Visibility.Collapsed;
        customRibbon.BtnFilter.Visibility = Visibility.Collapsed;
        // Btn_Click is shared by the ribbon process button and the hyperlinks, and it tells them
        // apart by sender.
        customRibbon.BtnProcess.Click += new RoutedEventHandler(Btn_Click);


        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;
        viewModel.Notification += Notification;

        reportBox.SelectionChanged += new SelectionChangedEventHandler(reportBox_SelectionChanged);

        // LoadData is async void and is not awaited, so the constructor returns while the view
        // model is still loading.
        LoadData();
    }
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private async void LoadData()
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;
        Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        // Refresh runs only after the awaited load finishes, and the wait cursor stays in place
        // until then.
        await viewModel.LoadData();
        viewModel.Refresh();
        Mouse.OverrideCursor = null;

    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;

        // The sender is compared by reference against the named controls, so any other sender
        // falls through and nothing happens.
        if (sender == empleadolink)
            SearchEmployee();
        else if (sender == costolink)
            CheckDataContent(sender, viewModel.ListCentroCosto);
        else if (sender == departamentolink)
            CheckDataContent(sender, viewModel.ListDepartamento);
       
        else if (sender == customRibbon.BtnProcess)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // CambioReportes is awaited before Print so that GetFilter reads the data only after
            // that call has finished.
            await viewModel.CambioReportes();
            Mouse.OverrideCursor = null;
            Print();
        }
    }

    private void Print()
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;
        var dataS = viewModel.GetFilter();

        var param = new List<string>();
        // A null filter result means no CSV is written and no viewer is started.
        if (dataS != null)
        {
            string rptView = AppDomain.CurrentDomain.BaseDirectory + "JaltaNix.Report.Crystall.exe";

            // SelectOption 1 gives the detail report. Option 2 gives the summary when
            // CheckResumenNomina is set and the per-employee summary when it is not. Any other
            // value leaves param empty, but the viewer is still started, with no arguments.
            if (viewModel.SelectOption == 1)
            {
                FunctionCsv.ToExportCsv(dataS, "GeneralPayrollDetail");
                // The argument order is the report path, then five trimmed company and user values
                // from SharedData, then the CSV name passed twice. That name matches the one given
                // to ToExportCsv just above.
                param = new List<string> { "Nom\\GeneralPayrollReport", SharedData.NombreCompany.Trim(), SharedData.AddressCompany.Trim(),
                    SharedData.RNC.Trim(), SharedData.Tels.Trim(), SharedData.Nombre.Trim(), "GeneralPayrollDetail", "GeneralPayrollDetail" };
            }
            else if (viewModel.SelectOption == 2 && viewModel.CheckResumenNomina)
            {
                FunctionCsv.ToExportCsv(dataS, "GeneralPayrollResum");
                param = new List<string> { "Nom\\GeneralPayrollResumReport", SharedData.NombreCompany.Trim(), SharedData.AddressCompany.Trim(),
                   SharedData.RNC.Trim(), SharedData.Tels.Trim(), SharedData.Nombre.Trim(), "GeneralPayrollResum", "GeneralPayrollResum" };
            }
            else if (viewModel.SelectOption == 2 && !viewModel.CheckResumenNomina)
            {
                FunctionCsv.ToExportCsv(dataS, "GeneralPayrollResumEmployee");
                param = new List<string> { "Nom\\GeneralPayrollResumEmployeeReport", SharedData.NombreCompany.Trim(), SharedData.AddressCompany.Trim(),
                   SharedData.RNC.Trim(), SharedData.Tels.Trim(), SharedData.Nombre.Trim(), "GeneralPayrollResumEmployee", "GeneralPayrollResumEmployee" };
            }

            // Each ArgumentList entry is passed as a separate argument, and the runtime quotes it,
            // so values containing spaces stay whole.
            var startInfo = new ProcessStartInfo(rptView);
            foreach (var arg in param)
                startInfo.ArgumentList.Add(arg);

            Process.Start(startInfo);
        }
    }

    private void SearchEmployee()
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;

        var headers = new List<GenericColumn>()
        {
            new GenericColumn("EmpCod", "Codigo", true),
            new GenericColumn("EmpNom", "Nombre", true),
            new GenericColumn("EmpCargo", "Cargo", true),
            new GenericColumn("EmpEstcivil", "Estado Civil", true)
        };

        // Only employees of the current company are offered, sorted by code, with EmpAct values
        // 'L' and 'D' excluded. The text fields are trimmed for display.
        var coll = viewModel.ListEmployee.OrderBy(x => x.EmpCod).Where(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpAct != 'L' && x.EmpAct != 'D')
            .Select(emp => new { Codigo = emp.EmpCod, Nombre = emp.EmpNom.Trim(), Cargo = emp.EmpCargo.Trim(), Estado_Civil = emp.EmpEstcivil.Trim() }).ToList();

        var collection = new System.Windows.Data.ListCollectionView(coll);

        var searchWindow = new GenericSearchWindow("Consulta de Empleados", collection, headers, 800, 450);
        searchWindow.ShowDialog();

        if (searchWindow.DialogResult.HasValue && searchWindow.DialogResult.Value)
        {
            string code = searchWindow.selectedItem.Codigo;

            // The picked code is looked up again in the full ListEmployee, so EmpleadoView gets
            // the original object, or null if no code matches.
            var EmpSelected = viewModel.ListEmployee.FirstOrDefault(x => x.EmpCod == code);

            viewModel.EmpleadoView = EmpSelected;

        }
    }

    private void CheckDataContent(object sender, List<dataCheckGrid> listDetail)
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;
        // This default window is replaced in both branches below, and for any other hyperlink name
        // no dialog is shown.
        GenericCheckGridWindow searchWindow = new GenericCheckGridWindow(listDetail, "Consultas");

        if (sender is Hyperlink hlink)
        {
            if (hlink.Name == "costolink")
            {
                searchWindow = new GenericCheckGridWindow(listDetail, "Consulta de Centros de Costo");
                searchWindow.ShowDialog();

                // Only a confirmed dialog makes the view model reload, with the hyperlink's
                // control name as the key.
                if (searchWindow.DialogResult.HasValue && searchWindow.DialogResult.Value)
                    viewModel.LoadDataContext(costolink.Name.ToString());
            }

            else if (hlink.Name == "departamentolink")
            {
                searchWindow = new GenericCheckGridWindow(listDetail, "Consulta de Departamento");
                searchWindow.ShowDialog();

                if (searchWindow.DialogResult.HasValue && searchWindow.DialogResult.Value)
                    viewModel.LoadDataContext(departamentolink.Name.ToString());
            }
        }
    }

    private void textBox_LostFocus(object sender, RoutedEventArgs e)
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;

        if (sender is TextBox tBox)
        {
            if (tBox == textBoxCosto)
            {
                // Empty cost or department boxes are skipped, but the employee box below is
                // validated even when empty, so clearing it still reaches ValidationSearchCode.
                if (!String.IsNullOrEmpty(textBoxCosto.Text))
                {
                    viewModel.ValidationSearchCode(textBoxCosto.Name.ToString(), textBoxCosto.Text.Trim());
                }
            }
            else if (tBox == textBoxDepartamento)
            {
                if (!String.IsNullOrEmpty(textBoxDepartamento.Text))
                {
                    viewModel.ValidationSearchCode(textBoxDepartamento.Name.ToString(), textBoxDepartamento.Text.Trim());
                }
            }
            else if (tBox == textBoxEmpleado)
                viewModel.ValidationSearchCode(textBoxEmpleado.Name.ToString(), textBoxEmpleado.Text.Trim());
        }
    }

    private void Notification(object? sender, EventArgs e)
    {
        var viewModel = (DataContext as GeneralPayrollReportsPageViewModel);

        // The bar is cleared on every notification, so a successful result removes any earlier
        // warning.
        msgbar.Clear();

        if (!viewModel.Result.Success)
            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
    }
    private void reportBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;
        // SelectedCheck runs first so that SelectOption reflects the new choice. Option 2 widens
        // the sequence combo box to 510, and any other option sets it to 400.
        viewModel.SelectedCheck();
        if (viewModel.SelectOption == 2)
            secuenciaComboBox.Width = 510;
        else
            secuenciaComboBox.Width = 400;
    }

    private void secuenciaComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        var viewModel = (GeneralPayrollReportsPageViewModel)this.DataContext;

        // Picking a sequence overwrites both dates with that sequence's start and end. Manual date
        // edits last only until the next pick.
        // Changing the payroll type clears the sequence, which leaves the dates as they were.
        if (viewModel.SelectedEncabezado is null) return;
        viewModel.DesdeFilter = viewModel.SelectedEncabezado.FechaInicio;
        viewModel.HastaFilter = viewModel.SelectedEncabezado.FechaFinal;
    }
}
