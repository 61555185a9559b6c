/*
 * Code-behind for a WPF page where the user picks an employee and a date range, then loads and
 * saves hours through the view model held in DataContext. The constructor rewires the shared
 * ribbon: refresh runs LoadDataCommand, the "new" button becomes a save button bound to
 * SaveCommand, and the other buttons and groups are hidden. F5 and F7 run the same two commands.
 * An employee is chosen either by typing a code, which is looked up in the database, or through a
 * search dialog over the view model's employee list. Both paths set EmpCod and EmpNom, or clear
 * them when nothing is found.
 */
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.ATT.ConfirmHoursWorked
{
    /// <summary>
    /// Interaction logic for ConfirmHoursWorkedViewPage.xaml
    /// </summary>
    public partial class ConfirmHoursWorkedViewPage : Page
    {
        public ConfirmHoursWorkedViewPage()
        {
            InitializeComponent();
            // The hard cast requires DataContext to be a ConfirmHoursWorkedViewPageViewModel once
            // InitializeComponent has run; otherwise the constructor throws.
            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;

            customRibbon.btnRefresh.Command = viewModel.LoadDataCommand;

            customRibbon.btnNew.Command = viewModel.SaveCommand;
            customRibbon.btnNew.Label = "Guardar";
            customRibbon.btnNew.ToolTip = "Guardar (F7)";
            customRibbon.btnNew.SetIcon(MahApps.Metro.IconPacks.PackIconMaterialKind.ContentSaveOutline, "AppInfoBrush");


            customRibbon.btnShow.Visibility = Visibility.Collapsed;
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
            customRibbon.GrupoExportar.Visibility = Visibility.Collapsed;
            customRibbon.GrupoAuditar.Visibility = Visibility.Collapsed;

            // Both dates are set before the first load starts, so GetPayrolls never runs with them
            // unset.
            viewModel.StartDate = DateTime.Now;
            viewModel.EndDate = DateTime.Now;
            // Subscribing before PerformLoadData lets a notification raised by the first load
            // reach the message bar.
            viewModel.Notification += Notification;
            // PerformLoadData is async void, so the constructor returns without waiting for the
            // load to finish.
            PerformLoadData(viewModel);
        }






        private void empleadoTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The typed text is used as the code. An unknown code clears both code and name, so no
            // stale name stays next to a wrong code.
            string empCode = (sender as TextBox).Text;

            NomEmpleado? response = GetEmployee(empCode);

            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;

            if (response != null)
            {
                viewModel.EmpCod = response.EmpCod.Trim();
                viewModel.EmpNom = response?.EmpNom.Trim();
            }
            else
            {
                viewModel.EmpCod = string.Empty;
                viewModel.EmpNom = string.Empty;
            }
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Only the employee link is handled; clicks from any other sender do nothing.
            if (sender == empleadolink) SearchEmp();
        }

        private NomEmpleado? GetEmployee(string code)
        {
            // Each call opens a new context and copies every NomEmpleado into memory before
            // filtering by company and exact code. SingleOrDefault returns null on no match and
            // throws if the same company and code appear more than once.
            JaltanixContext _context = new JaltanixContext();
            ObservableCollection<NomEmpleado> results = new ObservableCollection<NomEmpleado>(_context.NomEmpleados);
            return results.SingleOrDefault(a => a.CiaCodigo == SharedData.CiaCodigo && a.EmpCod == code);
        }
        private async void PerformLoadData(ConfirmHoursWorkedViewPageViewModel viewModel)
        {
            // GetPayrolls runs on a thread-pool thread, keeping the UI thread free while it loads.
            await Task.Run(viewModel.GetPayrolls);
        }

        private void Notification(object? sender, EventArgs e)
        {
            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;
            // The bar is cleared first, so each result replaces the previous alert instead of
            // adding to it.
            msgbar.Clear();
            if (viewModel.Result.Success)
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
            else
                msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }

        private void startDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;
            // If the picker text does not parse, as when it is empty, the view model keeps its
            // previous start date.
            if (DateTime.TryParse(startDatePicker.Text ?? "", out DateTime startDate))
                viewModel.StartDate = startDate;
        }

        private void endDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;
            // An unparsable end date likewise leaves the previous EndDate in place.
            if (DateTime.TryParse(endDatePicker.Text ?? "", out DateTime endDate))
                viewModel.EndDate = endDate;
        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;
            switch (e.Key)
            {
                case Key.F5:
                    // The key is marked handled only when the command can run; otherwise the key
                    // event keeps routing.
                    if (viewModel.LoadDataCommand.CanExecute(null))
                    {
                        e.Handled = true;
                        viewModel.LoadDataCommand.Execute(null);
                    }
                    break;
                case Key.F7:
                    if (viewModel.SaveCommand.CanExecute(null))
                    {
                        e.Handled = true;
                        viewModel.SaveCommand.Execute(null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shares the result handling with the LostFocus path. A cancelled search returns null,
        /// which clears any employee already chosen.
        /// </summary>
        private void SearchEmp()
        {
            NomEmpleado? response = SearchEmployee();

            ConfirmHoursWorkedViewPageViewModel viewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;

            if (response != null)
            {
                viewModel.EmpCod = response.EmpCod.Trim();
                viewModel.EmpNom = response?.EmpNom.Trim();
            }
            else
            {
                viewModel.EmpCod = string.Empty;
                viewModel.EmpNom = string.Empty;
            }

        }

        private NomEmpleado? SearchEmployee()
        {
            ConfirmHoursWorkedViewPageViewModel confirmHoursWorkedViewPageViewModel = (ConfirmHoursWorkedViewPageViewModel)DataContext;
            List<GenericColumn> columns = new()
            {
              new(nameof(NomEmpleado.EmpCod), "Codigo", true),
              new(nameof(NomEmpleado.EmpNombres), "Nombre", true),
              new("EmpApellido", "Apellido", true),
              new(nameof(NomEmpleado.EmpDir), "Direccion", true)
            };
            // Rows are limited to the current company, ordered by code, and projected to anonymous
            // objects with trimmed name, surname and address. The result is wrapped in a default
            // view so the search window can display it.
            ICollectionView view =  CollectionViewSource.GetDefaultView(
                CollectionViewSource.GetDefaultView(confirmHoursWorkedViewPageViewModel.ListNomEmpleado)
                .OfType<NomEmpleado>()
                .ToList()
                .OrderBy(x => x.EmpCod)
                .Where(x => x.CiaCodigo == SharedData.CiaCodigo)
                .Select(employee => new
                {
                    employee.EmpCod,
                    Nombre = employee.EmpNombres?.Trim(),
                    Apellido = employee.EmpApellidos?.Trim(),
                    Direccion = employee.EmpDir?.Trim()
                })
                );

            GenericSearchWindow genericSearchWindow = new("Consulta de empleado", view!, columns, 800, 450);
            genericSearchWindow.ShowDialog();
            // DialogResult is nullable, so only an explicit true counts as a selection. Closing
            // the window any other way returns null.
            if (genericSearchWindow.DialogResult.HasValue && genericSearchWindow.DialogResult.Value)
            {
                // The row's EmpCod is looked up again in the database, so the caller gets the full
                // NomEmpleado and not the projected row.
                return GetEmployee(genericSearchWindow.selectedItem?.EmpCod);
            }
            else return null;

        }
    }
}
