/*
 * Keeps the bank file configuration page in either read mode or edit mode, driven by the view
 * model's IsEnabled flag and the ribbon buttons. The constructor starts in read mode, binds Save
 * to the view model's command and sends Edit and Cancel to one shared click handler. Page_Loaded
 * loads the data. Edit unlocks the fields but locks the bank selector, and Cancel reloads and
 * returns to read mode. The view model's Notification event reports each save: success returns to
 * read mode, while a failure leaves editing open and shows a warning. Function keys mirror the
 * ribbon, and Enter moves focus forward.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Nom.Configurations
{
    public partial class BankFileConfigurationPage : Page
    {
        public BankFileConfigurationPage()
        {
            InitializeComponent();
            // DataContext is expected to be set by the XAML during InitializeComponent, so the
            // cast must come after it.
            var viewModel = (BankFileConfigurationPageViewModel)DataContext;
            viewModel.IsEnabled = false;
            viewModel.Notification += Notification;
            customRibbon.btnSave.Command = viewModel.SaveCommand;
            customRibbon.btnEdit.Click += Btn_Click;
            customRibbon.btnCancel.Click += Btn_Click;

            // IsEnabled was set to false just above, so the ribbon always starts with
            // ButtonEnabled(false, false).
            if (!viewModel.IsEnabled)
                customRibbon.ButtonEnabled(false, false);
            // New and Delete stay disabled in every state this page sets.
            customRibbon.btnNew.IsEnabled = false;
            customRibbon.btnDelete.IsEnabled = false;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e) => ReloadData();

        private async void ReloadData()
        {
            var viewModel = (BankFileConfigurationPageViewModel)DataContext;
            // The override cursor applies to the whole application until it is reset to null after
            // LoadData completes.
            Mouse.OverrideCursor = Cursors.Wait;
            await viewModel.LoadData();
            Mouse.OverrideCursor = null;
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (BankFileConfigurationPageViewModel)DataContext;
            if (sender == customRibbon.btnEdit)
            {
                viewModel.IsEnabled = true;
                customRibbon.ButtonEnabled(true, false);
                // The bank selector stays locked while editing and is unlocked again on Cancel or
                // on a successful save.
                Nombre_del_BancoComboBox.IsEnabled = false;
            }
            else if (sender == customRibbon.btnCancel)
            {
                ReloadData();
                _ = viewModel.NomConfarchbancoViewList?.FirstOrDefault(x => x.BancCodigo == viewModel.SelectedCxcBanco?.BancCodigo);
                // Cancel returns to read mode: fields are disabled, New and Delete stay off and
                // the bank selector is usable again.
                viewModel.IsEnabled = false;
                customRibbon.ButtonEnabled(false, false);
                customRibbon.btnDelete.IsEnabled = false;
                customRibbon.btnNew.IsEnabled = false;
                Nombre_del_BancoComboBox.IsEnabled = true;
            }
        }

        private void Notification(object? sender, EventArgs e)
        {
            var viewModel = (BankFileConfigurationPageViewModel)DataContext;
            // Clearing first means only the latest save result is shown. Success shows for 3 and a
            // warning for 5.
            msgbar.Clear();
            if (viewModel.Result.Success)
            {
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                viewModel.IsEnabled = false;
                customRibbon.ButtonEnabled(false, false);
                customRibbon.btnNew.IsEnabled = false;
                customRibbon.btnDelete.IsEnabled = false;
                Nombre_del_BancoComboBox.IsEnabled = true;
            }
            else
            {
                msgbar.SetWarningAlert(viewModel.Result.Message, 5);
            }
        }

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            var viewModel = (BankFileConfigurationPageViewModel)DataContext;
            // F2, F3 and F4 act only in read mode, and F5 and F7 act only in edit mode. Each key
            // that is handled sets Handled and returns, so the later checks are skipped.
            if (e.Key == Key.F2 && !viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnNew, e);
                return;
            }
            if (e.Key == Key.F3 && !viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnDelete, e);
                return;
            }
            if (e.Key == Key.F4 && !viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnEdit, e);
                return;
            }
            if (e.Key == Key.F5 && viewModel.IsEnabled)
            {
                e.Handled = true;
                Btn_Click(customRibbon.btnCancel, e);
                return;
            }
            if (e.Key == Key.F7 && viewModel.IsEnabled)
            {
                // F7 goes through CanExecute, so the shortcut follows the same rule as the bound
                // Save button.
                if (viewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.SaveCommand.Execute(null);
                }
                return;
            }
            if (e.Key == Key.Enter)
            {
                // Marking Enter as handled stops the focused control from processing it, and focus
                // moves to the next control in tab order.
                e.Handled = true;
                MoveToNextControl();
            }
        }

        private static void MoveToNextControl()
        {
            // Nothing happens when no element has focus or the focused element is not a UIElement.
            if (Keyboard.FocusedElement is UIElement focusedElement)
            {
                focusedElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
