/*
 * Drives an accumulated balance form around an employee, chosen either by dialog or by typed code.
 * Edit mode is toggled through the view model's IsEnabled flag and the ribbon's ButtonEnabled
 * state together. The constructor binds the save button to SaveCommand and routes the new, save,
 * edit and cancel clicks through Btn_Click, and function keys replay those clicks depending on
 * whether editing is active. When the view model raises Notification, its Result decides between a
 * message in the bar, leaving edit mode, or closing this page's tab after a successful delete.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;
using JaltaNix.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.AccumulatedBalance
{
    public partial class AccumulatedBalanceFormPage : Page
    {
        #region Propiedades e Inicialización
        public AccumulatedBalanceFormPage()
        {
            InitializeComponent();

            AccumulatedBalanceFormPageViewModel viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;

            // The page starts in edit mode with the ribbon matching it, and cancel is forced
            // enabled whatever ButtonEnabled just set.
            viewModel.IsEnabled = true;
            viewModel.Notification += Notification;
            customRibbon.btnNew.Click += Btn_Click;
            customRibbon.btnSave.Command = viewModel.SaveCommand;
            customRibbon.btnSave.Click += Btn_Click;
            customRibbon.btnEdit.Click += Btn_Click;
            customRibbon.btnCancel.Click += Btn_Click;

            customRibbon.ButtonEnabled(viewModel.IsEnabled, viewModel.IsEnabled);
            customRibbon.btnCancel.IsEnabled = true;

        }
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;
            // Employee data is requested only once the page has loaded, not in the constructor.
            await viewModel.GetEmployee();
        }
        #endregion
        #region Botones y buscadores
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;
            // Each branch keeps IsEnabled and the ribbon state in step. New clears the employee
            // and enables both ribbon flags, edit enables editing with the second flag false, and
            // cancel disables both. A save click, or any other sender, changes nothing here
            // because SaveCommand handles saving.
            if (sender == customRibbon.btnNew)
            {
                viewModel.NomEmpleadoView = new ();
                viewModel.IsEnabled = true;
                customRibbon.ButtonEnabled(true, true);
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
            else if (sender == empleadoLink)
                SearchEmployee(sender);
        }
        private void SearchEmployee(object sender)
        {
            var viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;

            var window = new EmployeeConsultationWindow();

            if (window.ShowDialog() == true)
            {
                NomEmpleadoViewModel? selectedItemView = window.SelectedEmployee;

                // A confirmed dialog without a selection leaves the current employee as it is.
                if (selectedItemView == null)
                    return;

                viewModel.NomEmpleadoView = new NomEmpleadoViewModel();
                viewModel.NomEmpleadoView.CiaCodigo = SharedData.CiaCodigo.Trim();
                viewModel.NomEmpleadoView = selectedItemView;
            }
        }
        private async void ValidatingSearchCode(string code, object sender)
        {
            var viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;

            // Looks up the typed code through the view model; when no employee matches,
            // UpdateControls clears the textbox so an unknown code does not stay displayed.
            var employee = await viewModel.GetEmployeeByCode(code);
            if (employee != null)
            {
                viewModel.NomEmpleadoView = new NomEmpleadoViewModel();
                viewModel.NomEmpleadoView.CiaCodigo = SharedData.CiaCodigo.Trim();
                viewModel.NomEmpleadoView = employee;
            }
            UpdateControls(sender as TextBox, employee); 
        }
        #endregion

        #region Eventos de Textbox
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus triggers the code lookup for that textbox.
            UpdateControls(sender as TextBox); 
        }
        private void UpdateControls(TextBox? txtBox, NomEmpleadoViewModel? employee)
        {
            if (txtBox == null)
                return;

            if (employee == null)
                txtBox.Text = string.Empty;
        }
        private void UpdateControls(TextBox? txtBox)
        {
            if (txtBox == null)
                return;
            // Only non-empty text is looked up, after trimming. ValidatingSearchCode is async
            // void, so this returns before the lookup finishes.
            if (!string.IsNullOrEmpty(txtBox.Text))
            {
                ValidatingSearchCode(txtBox.Text.Trim(), txtBox);
            }
        }
        #endregion

        #region Métodos 
        private void Notification(object? sender, EventArgs e)
        {
            var viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;

            // IsDelete chooses between the save flow and the delete flow. A successful save shows
            // a success alert and leaves edit mode, while a failure in either flow shows a warning
            // alert. A successful delete shows no message and closes the current tab instead.
            if (!viewModel.IsDelete)
            {
                msgbar.Clear();

                if (viewModel.Result.Success)
                {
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
                    RemoveSelectedItemFromTabControl();
                }
                else
                {
                    msgbar.SetWarningAlert(viewModel.Result.Message, 5);
                }
            }
        }
        private void RemoveSelectedItemFromTabControl()
        {
            // Removes whichever tab is selected in the host window, taken to be this page's tab. A
            // secondary window left with no tabs is closed, and other hosts are ignored.
            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                mainWindow.tabControl.tabControl.Items.Remove(mainWindow.tabControl.tabControl.SelectedItem);
            }
            else if (Window.GetWindow(this) is SecondaryWindow secondControl)
            {
                secondControl.tabSecondControl.tabControl.Items.Remove(secondControl.tabSecondControl.tabControl.SelectedItem);
                if(secondControl.tabSecondControl.tabControl.Items.Count < 1)
                    secondControl.Close();
            }
        }
        #endregion

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (AccumulatedBalanceFormPageViewModel)DataContext;

            // F2, F3 and F4 act only outside edit mode, while F5 and F7 act only inside it. Each
            // acted-on key sets Handled so it does not bubble further. F7 runs SaveCommand only
            // when CanExecute allows, and otherwise the key stays unhandled.
            if (e.Key == Key.F2 && !viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnNew, e);
            }

            else if(e.Key == Key.F3 && !viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnDelete, e);

            }
            else if(e.Key == Key.F4 && !viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnEdit, e);
            }
            else if(e.Key == Key.F5 && viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnCancel, e);

            }
            else if(e.Key == Key.F7 && viewModel.IsEnabled)
            {
                if (viewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.SaveCommand.Execute(null);
                }

            }
        }
    }
}
