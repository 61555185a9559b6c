/*
 * Code-behind for a page that records other income entries for an employee, working through the
 * OtherIncomeFormPageViewModel in DataContext. The constructor subscribes to the view model's
 * Notification event, may arrange a one-shot assignment of a preloaded employee code, starts a
 * refresh and sets up the ribbon with New disabled and Save bound to the save command. Btn_Click
 * handles New and the link clicks; the links open an employee search or a type list in a detached
 * tab, then reload the lists. Notification reports save results in the message bar and swaps which
 * of New and Save is enabled, and F2, F7 and Delete act as keyboard shortcuts.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

using JaltaNix.UI.BusinessLogic.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Windows.RRHH;

using AutoMapper;
using Notifications.Wpf.Core.Utils;
using System;
using JaltaNix.UI.WPF.Windows;
using JaltaNix.UI.WPF.Pages.Nom.IncomeAndType;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Adm;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Base;
using System.Threading.Tasks;
using JaltaNix.UI.WPF.Pages.Nom.PayrollType;

namespace JaltaNix.UI.WPF.Pages.Nom.OtherIncome;

/// <summary>
/// Lógica de interacción para OtherIncomeFormPage.xaml
/// </summary>
public partial class OtherIncomeFormPage : Page
{
    public OtherIncomeFormPage()
        : this(null)
    {
    }

    public OtherIncomeFormPage(string empCodPrecargado)
    {
        InitializeComponent();
        var viewModel = (OtherIncomeFormPageViewModel)DataContext;
        viewModel.Notification += Notification;

        // ✅ Si llegó un código precargado, suscríbete a PropertyChanged para
        // asignar EmpCod cuando el ViewModel termine de cargar (async).
        if (!string.IsNullOrWhiteSpace(empCodPrecargado))
        {
            // Declared before assignment so the lambda can unsubscribe itself.
            PropertyChangedEventHandler onLoaded = null;
            onLoaded = (sender, e) =>
            {
                // Waits for OtrosIngresos to be set to a non-null value; the handler removes
                // itself after the first such change, so a later new record does not get the
                // preloaded code again.
                if (e.PropertyName == nameof(viewModel.OtrosIngresos)
                    && viewModel.OtrosIngresos != null)
                {
                    viewModel.EmpCod = empCodPrecargado;
                    viewModel.PropertyChanged -= onLoaded;
                }
            };
            viewModel.PropertyChanged += onLoaded;
        }

        // The subscription above is made before this call so that a change raised while refreshing
        // is not missed; the call is not awaited.
        PerformRefresh();
        // New stays disabled until Notification reports a successful save.
        customRibbon.btnNew.IsEnabled = false;
        customRibbon.btnNew.Click += Btn_Click;
        customRibbon.btnSave.Command = viewModel.SaveCommand;
        AddButton.Command = viewModel.AddIncomeCommand;
        RemoveButton.Command = viewModel.RemoveIncomeCommand;
        customRibbon.btnCancel.Visibility = Visibility.Collapsed;
        customRibbon.btnEdit.Visibility = Visibility.Collapsed;
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    public void FilterEmployee(string codigo = null, int idTipoNom = 0, int secuencia = 0)
    {
    }

    private async void PerformRefresh()
    {
        await ((OtherIncomeFormPageViewModel)DataContext).Refresh();
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        e.Handled = true;
        var viewModel = (OtherIncomeFormPageViewModel)DataContext;

        if (sender == customRibbon.btnNew)
        {
            // Starting a new record replaces the current one, unlocks the form, clears the
            // employee code and payroll selection, reloads income types and selects the first,
            // then refreshes.
            viewModel.OtrosIngresos = new OtrosIngresoViewModel();
            viewModel.IsEnabled = true;
            customRibbon.btnSave.IsEnabled = true;
            viewModel.EmpCod = string.Empty;
            nominaComboBox.SelectedIndex = -1;
            viewModel.LoadTipoIngreso();
            tipoIngresoComboBox.SelectedIndex = 0;
            PerformRefresh();
        }
        else if (sender == empleadoLink)
        {
            SearchEmployee(null);
            return;
        }
        else if (sender == TipoIngresoLink)
        {
            // The view model instance only selects, by its type, which list page
            // OpenRegisterPageAsync shows; 700 and 900 become the tab's height and width.
            await OpenRegisterPageAsync(new OtrosIngresoViewModel(), "Edit. Otros Ingresos", 700, 900, true);
            return;
        }
        else if (sender == nomLink)
        {
            await OpenRegisterPageAsync(new TiposNominaViewModel(), "Edit. Tipos Nomina", 700, 900, true);
            return;
        }
    }

    private void SearchEmployee(object sender)
    {
        var window = new EmployeeConsultationWindow();
        MapperConfiguration config = AutoMapperConfig.CreateMap();
        Mapper mapper = new Mapper(config);

        if (window.ShowDialog() == true)
        {
            var viewModel = (OtherIncomeFormPageViewModel)DataContext;
            NomEmpleadoViewModel selectedEmployee = window.SelectedEmployee;

            if (selectedEmployee is not null)
            {
                // Both the mapped employee entity and its code are set; a cancelled dialog or an
                // empty selection leaves the record unchanged.
                viewModel.OtrosIngresos.NomEmpleado = mapper.Map<NomEmpleadoViewModel, NomEmpleado>(selectedEmployee);
                viewModel.EmpCod = selectedEmployee.EmpCod;
            }
        }
    }

    private void SearchIncomeType()
    {
        OtherIncomeFormPageViewModel viewModel = (OtherIncomeFormPageViewModel)this.DataContext;
        var selectedTipo = SearchDialogIncomeType();

        if (selectedTipo is not null)
        {
            viewModel.OtrosIngresos.Tipo = selectedTipo;
            viewModel.OtrosIngresos.TipoId = selectedTipo.IdTipo;
        }
    }

    private TiposIngreso SearchDialogIncomeType()
    {

        return null;
    }

    private void Monto_ingresoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox textBox && decimal.TryParse(textBox.Text, out decimal montoIngreso))
        {
            // Text parsed with the current culture is rewritten with two decimals in es-DO format,
            // so 1500 becomes 1,500.00; unparseable text is left as typed.
            textBox.Text = montoIngreso.ToString("N2", CultureInfo.GetCultureInfo("es-DO"));
        }
    }

    private void Tipo_ingreso_codigoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
    }

    private void Notification(object sender, EventArgs e)
    {
        var viewModel = (OtherIncomeFormPageViewModel)DataContext;

        // Save results and delete results are reported differently: a successful delete shows
        // nothing and leaves the message bar uncleared.
        if (!viewModel.IsDelete)
        {
            msgbar.Clear();

            if (viewModel.Result.Success)
            {
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                // After a successful save the form is locked and only New is available until a new
                // record is started.
                viewModel.IsEnabled = false;

                customRibbon.btnNew.IsEnabled = true;
                customRibbon.btnSave.IsEnabled = false;
                return;
            }

            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }
        else
        {
            if (viewModel.Result.Success)
            {
                return;
            }

            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }
    }

    private void otros_ingresosDataGrid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        OtherIncomeFormPageViewModel viewModel = (OtherIncomeFormPageViewModel)DataContext;

        if (e.Key == System.Windows.Input.Key.Delete)
        {
            // Runs RemoveIncome directly on Delete, without a CanExecute check, and leaves the key
            // unhandled.
            viewModel.RemoveIncome();
        }
    }

    private async Task OpenRegisterPageAsync(object? viewModel, string header, int height = 0, int width = 0, bool isNew = false)
    {
        var viewData = (OtherIncomeFormPageViewModel)this.DataContext;

        var nuevoTab = new TabItem { Header = header };
        var frame = new Frame();

        // Only the argument's runtime type matters; any other type leaves the frame without a
        // page.
        switch (viewModel)
        {
            case OtrosIngresoViewModel:
                frame.Navigate(new Uri("/Pages/Nom/IncomeAndType/IncomeTypeViewPage.xaml", UriKind.RelativeOrAbsolute));
                break;

            case TiposNominaViewModel:
                frame.Navigate(new Uri("/Pages/Nom/PayrollType/PayrollTypeViewPage.xaml", UriKind.RelativeOrAbsolute));
                break;
        }

        nuevoTab.Content = frame;
        nuevoTab.Tag = new TabProperties
        {
            Height = height,
            Width = width
        };

        bool succes = false;

        // Detaching in the main window counts as success at once, while the secondary window
        // reports its own result; in any other window nothing is detached or reloaded.
        if (Window.GetWindow(this) is MainWindow mainWindow)
        {
            mainWindow.tabControl.DisengageTab(nuevoTab, false);
            succes = true;
        }
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
        {
            succes = await secondaryWindow.tabSecondControl.DisengageTabAsync(nuevoTab, false);
        }

        if (succes)
        {
            switch (viewModel)
            {
                case OtrosIngresoViewModel:
                    // Once detaching succeeds, the matching list is reloaded on a thread-pool
                    // thread via Task.Run.
                    await Task.Run(() => viewData.LoadTipoIngreso());
                    break;
                case TiposNominaViewModel:
                    await Task.Run(() => viewData.Refresh());
                    break;
            }
        }
    }

    private void Page_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        OtherIncomeFormPageViewModel viewModel = (OtherIncomeFormPageViewModel)DataContext;

        // F2 starts a new record only while the form is locked, by going through the New branch of
        // Btn_Click.
        if (e.Key == System.Windows.Input.Key.F2 && viewModel.IsEnabled == false)
        {
            e.Handled = true;
            Btn_Click(customRibbon.btnNew, e);
        }
        else if (e.Key == System.Windows.Input.Key.F7 && viewModel.IsEnabled == true)
        {
            // F7 saves only while the form is editable and the command can run; otherwise the key
            // is left unhandled.
            if (viewModel.SaveCommand.CanExecute(null) == true)
            {
                e.Handled = true;
                viewModel.SaveCommand.Execute(null);
            }
        }
    }
}
