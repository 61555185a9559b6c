/*
 * Removes schedules from employees: the constructor loads data, and choosing a schedule in
 * scheduleBox reloads the employee list for it. The user marks employees by clicking their cells
 * or the check-all box, then deletes through the ribbon's delete button or F3. The view model
 * reports outcomes through its Notification event, which this page turns into a timed message bar
 * alert based on Result. Every handler re-reads DataContext instead of keeping a field.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.CustomControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace JaltaNix.UI.WPF.Pages.ATT.RemoveEmployeeSchedule
{
    /// <summary>
    /// Lógica de interacción para RemoveEmployeeScheduleFormPage.xaml
    /// </summary>
    public partial class RemoveEmployeeScheduleFormPage : Page
    {
        public RemoveEmployeeScheduleFormPage()
        {
            InitializeComponent();
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext;
            scheduleBox.SelectionChanged += scheduleBox_SelectionChanged;
            // Save, new and edit stay disabled; cancel is rebound to reload the data and delete
            // runs the view model's delete command.
            customRibbon.btnSave.IsEnabled = false;
            customRibbon.btnCancel.Command = viewModel.LoadDataCommand;
            customRibbon.btnNew.IsEnabled = false;
            customRibbon.btnEdit.IsEnabled = false;
            customRibbon.btnDelete.Command = viewModel.DeleteCommand;
            // LoadData runs before the Notification handler is attached, so anything it raises
            // synchronously produces no alert.
            viewModel.LoadData();
            viewModel.Notification += Notification;
            CheckAllDelete.Checked += CheckAllDelete_Checked;
            CheckAllDelete.Unchecked += CheckAllDelete_UnChecked;


        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void SearchHorarioBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Clears the bar first so only one alert shows: success stays 3 seconds, failure shows as
        /// a warning for 5.
        /// </summary>
        private void Notification(object sender, System.EventArgs e)
        {
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext;
            msgbar.Clear();
            if (viewModel.Result.Success)
            {
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
            }
            else
                msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }

        private void SearchBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            searchHorario.Background = new SolidColorBrush(Color.FromRgb(38, 152, 242));
        }

        private void SearchBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            searchHorario.Background = new SolidColorBrush(Color.FromRgb(3, 77, 141));
        }

        /// <summary>
        /// Searching fires both when the box loses focus and when the search border is clicked, so
        /// one search can run twice.
        /// </summary>
        private void SearchBox_LostFocus(object sender, RoutedEventArgs e) => SearchAction();

        private void SearchBorder_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) => SearchAction();

        private void SearchAction()
        {
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext; viewModel.GetData();
        }

        /// <summary>
        /// Async void: every selection change starts a new LoadEmployee without waiting on an
        /// earlier one.
        /// </summary>
        private async void scheduleBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext;
            await viewModel.LoadEmployee();
        }

        /// <summary>
        /// Walks up from the clicked element to its DataGridCell; clicks outside any cell, such as
        /// on headers, pass through untouched.
        /// </summary>
        private void FilterDataGrid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject? dep = e.OriginalSource as DependencyObject;
            while (dep != null && dep is not DataGridCell)
                dep = VisualTreeHelper.GetParent(dep);

            if (dep is DataGridCell cell)
            {
                // Marking the event handled stops the grid from selecting or editing the cell, so
                // a click only toggles the row.
                e.Handled = true;

                var row = cell.DataContext;

                if (row is NomEmpleadoViewModel item)
                {
                    // Clicking any cell of a row flips its check: a checked employee becomes
                    // unchecked and vice versa.
                    item.IsCheck = !item.IsCheck;
                }
            }
        }

        private void CheckAllDelete_Checked(object sender, RoutedEventArgs e)
        {
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext;

            // Sets every loaded employee, overriding individual choices; unchecking the box below
            // likewise clears every one.
            foreach (var item in viewModel.ListEmployee)
                item.IsCheck = true;
        }

        private void CheckAllDelete_UnChecked(object sender, RoutedEventArgs e)
        {
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext;

            foreach (var item in viewModel.ListEmployee)
                item.IsCheck = false;
        }

        /// <summary>
        /// F5 reloads and F3 deletes, only while the view model is Enabled and the command can
        /// execute; the key is marked handled only when its command actually runs.
        /// </summary>
        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (RemoveEmployeeScheduleFormPageViewModel)DataContext;

            //F5
            if (e.Key == Key.F5 && viewModel.Enabled)
            {
                if (viewModel.LoadDataCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.LoadDataCommand.Execute(null);
                }
            }

            //F3
            if (e.Key == Key.F3 && viewModel.Enabled)
            {
                if (viewModel.DeleteCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.DeleteCommand.Execute(null);
                }
            }
        }
    }
}
