/*
 * Code-behind for the employee status change form. Saving runs through the view model's
 * SaveCommand, and the view model's Notification event shows its Result in the message bar. The
 * employee is chosen either by typing a code, which is looked up when the box loses focus, or
 * through a search dialog. Both paths query a new JaltanixContext and match only employees of
 * SharedData.CiaCodigo. Function keys trigger ribbon actions, gated by the view model's IsEnabled
 * flag.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.EmployeeStatusChange;

public partial class EmployeeStatusChangeFormPage
{
    /// <summary>
    /// Constructor: suscribe la notificación del view-model y configura los botones de la barra.
    /// </summary>
    public EmployeeStatusChangeFormPage()
    {
        InitializeComponent();
        // The DataContext must already be an EmployeeStatusChangeFormPageViewModel once
        // InitializeComponent returns, or this cast throws.
        var _viewModel = (EmployeeStatusChangeFormPageViewModel)DataContext;
        _viewModel.Notification += Notification;

        customRibbon.btnNew.Click += Btn_Click;
        // Save is bound to the command, so its enabled state follows SaveCommand.CanExecute.
        customRibbon.btnSave.Command = _viewModel.SaveCommand;
        // Edit, Delete and New start disabled.
        customRibbon.btnEdit.IsEnabled = false;
        customRibbon.btnDelete.IsEnabled = false;
        customRibbon.btnNew.IsEnabled = false;
        customRibbon.btnCancel.Click += Btn_Click;

        customRibbon.ButtonEnabled(true, true);
    }
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
    }
    private void Notification(object? sender, EventArgs e)
    {
        var _viewModel = (EmployeeStatusChangeFormPageViewModel)DataContext;
        // Clears any previous alert, so only the latest result is shown.
        msgbar.Clear();
        if (_viewModel.Result.Success)
        {
            // Success alerts get 3 as their duration argument and warnings get 5.
            msgbar.SetSuccessAlert(_viewModel.Result.Message, 3);
        }
        else
        {
            msgbar.SetWarningAlert(_viewModel.Result.Message, 5);
        }
    }
    private void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Only a click coming from empleadoLink opens the search; other senders routed here, such
        // as the ribbon buttons, fall through with no effect.
        if (sender == empleadoLink)
        {
            SearchEmp();
        }
    }

    private void Codigo_empleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        var code = (sender as TextBox).Text;
        var model = (EmployeeStatusChangeFormPageViewModel)DataContext;
        // Skips the query when the typed code matches the loaded employee and is not blank. For
        // example, retyping "E01" while E01 is loaded does nothing; "E02" loads that employee, and
        // an unknown code sets NomEmpleado to null.
        if (model.NomEmpleado?.EmpCod == code && !string.IsNullOrWhiteSpace(code)) return;
        var employee = GetEmployee(code);
        model.NomEmpleado = employee;
    }

    /// <summary>
    /// Abre la consulta de empleados y asigna al modelo el NomEmpleado seleccionado.
    /// </summary>
    private void SearchEmp()
    {
        var model = (EmployeeStatusChangeFormPageViewModel)DataContext;
        var employee = SearchEmployee();
        // A cancelled search returns null, so the current employee is kept.
        model.NomEmpleado = employee ?? model.NomEmpleado;
    }
    /// <summary>
    /// Consulta de empleado: abre <c>GenericSearchWindow</c> con columnas estándar
    /// (EmpCod / EmpNombres / EmpApellido / EmpDir) sobre el catálogo.
    /// Devuelve null si el usuario cancela.
    /// </summary>
    private NomEmpleado SearchEmployee()
    {
        var _viewModel = (EmployeeStatusChangeFormPageViewModel)DataContext;
        var ctx = new JaltanixContext();
        // Enumerates the whole NomEmpleados set into memory; company filtering happens afterwards,
        // in memory.
        var employees = new ObservableCollection<NomEmpleado>(ctx.NomEmpleados);

        var columns = new List<GenericColumn>
        {
            new GenericColumn("EmpCod",       "Codigo",   isVisible: true),
            new GenericColumn("EmpNombres",   "Nombre",   isVisible: true),
            new GenericColumn("EmpApellido",  "Apellido", isVisible: true),
            new GenericColumn("EmpDir",       "Direccion", isVisible: true)
        };

        // Rows are sorted by code and filtered to the current company, then projected to trimmed
        // fields. EmpApellidos is renamed EmpApellido to match the column key.
        var view = CollectionViewSource.GetDefaultView(
            employees.OrderBy(x => x.EmpCod).Where(x => x.CiaCodigo == SharedData.CiaCodigo)
            .Select(employee => new
            {
                employee.EmpCod,
                EmpNombres = employee.EmpNombres?.Trim(),
                EmpApellido = employee.EmpApellidos?.Trim(),
                EmpDir = employee.EmpDir?.Trim(),
            }));
        var searchWindow = new GenericSearchWindow("Consulta de empleado", view, columns, 800, 450);
        searchWindow.ShowDialog();
        // Only an explicit true DialogResult counts; false or null returns null.
        if (searchWindow.DialogResult.HasValue && searchWindow.DialogResult.Value)
        {
            var code = searchWindow.selectedItem?.EmpCod;
            // The grid rows are projections, so the full entity is fetched again by its code.
            var employee = GetEmployee(code);
            return employee;
        }
        return null;
    }
    /// <summary>
    /// Obtiene el empleado desde la base de datos usando su codigo. @retorna El empleado de consulta o null si no existe.
    /// </summary>
    /// <param name="code">Código del empleado.</param>
    private NomEmpleado GetEmployee(string code)
    {
        var _viewModel = (EmployeeStatusChangeFormPageViewModel)DataContext;
        var ctx = new JaltanixContext();
        var employees = new ObservableCollection<NomEmpleado>(ctx.NomEmpleados);
        // Matches on company and code together, so the same code in another company is not
        // returned.
        var selected = employees.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.EmpCod == code);
        if (selected == null) return null;
        return selected;
    }
    private void Page_KeyDown(object sender, KeyEventArgs e)
    {
        var _viewModel = (EmployeeStatusChangeFormPageViewModel)DataContext;
        if (e.OriginalSource is UIElement focusedElement && focusedElement is not null)
        {
            // F2, F3 and F4 act only while IsEnabled is false, and send the ribbon buttons into
            // Btn_Click, which acts only for empleadoLink.
            if (e.Key == Key.F2 && !_viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnNew, e);
            }
            else if (e.Key == Key.F3 && !_viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnDelete, e);
            }
            else if (e.Key == Key.F4 && !_viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnEdit, e);
            }
            else if (e.Key == Key.F7 && _viewModel.IsEnabled)
            {
                // F7 is marked handled only when the save can run; otherwise the key keeps
                // routing.
                if (_viewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    _viewModel.SaveCommand.Execute(null);
                }
            }
        }
    }
}
