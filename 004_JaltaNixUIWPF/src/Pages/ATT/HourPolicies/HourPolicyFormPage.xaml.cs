/*
 * Code-behind for the hour policy form, an edit-in-place page with no new or delete actions. It
 * starts read-only and loads its data. The ribbon Edit button enables editing, and Cancel or a
 * successful save returns it to read-only. The view model's Notification event reports save
 * results to the message bar. Function keys switch modes, reload and save, each allowed only in
 * the matching editing state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.ATT.HourPolicies
{
    public partial class HourPolicyFormPage : Page
    {
        /// <summary>
        /// Initialize a new instance of the HourPolicyFormPage class.
        /// </summary>
        public HourPolicyFormPage()
        {
            InitializeComponent();

            // The XAML must set DataContext to an HourPolicyFormPageViewModel, or this cast
            // throws.
            var viewModel = (HourPolicyFormPageViewModel)DataContext;
            // The form opens read-only, and editing is unlocked only through Edit or F4.
            viewModel.Enabled = false;

            viewModel.Notification += Notification;

            // Save runs through the view model's command; Edit and Cancel are handled here because
            // they only switch the editing state.
            customRibbon.btnSave.Command = viewModel.SaveCommand;

            customRibbon.btnEdit.Click += Btn_Click;
            customRibbon.btnCancel.Click += Btn_Click;

            // Ocultar los botones Nuevo y Borrar del ribbon
            customRibbon.btnNew.Visibility = System.Windows.Visibility.Collapsed;
            customRibbon.btnDelete.Visibility = System.Windows.Visibility.Collapsed;
            // This puts the ribbon in the same state that Cancel and a successful save restore.
            customRibbon.ButtonEnabled(false, false);

            Mouse.OverrideCursor = Cursors.Wait;
            PerformLoad(viewModel);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Ejecuta la acción de cargar los datos del ViewModel de forma asíncrona.
        /// </summary>
        private async void PerformLoad(HourPolicyFormPageViewModel viewModel)
        {
            await viewModel.Load();
        }

        #region Methods-Events
        private void Page_Loaded(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// The handler runs whenever the view model raises Notification and reads viewModel.Result
        /// for the outcome.
        /// </summary>
        private void Notification(object? sender, EventArgs e)
        {
            var viewModel = (HourPolicyFormPageViewModel)DataContext;

            msgbar.Clear();

            // On success the form locks again; on failure Enabled is left unchanged, so the user
            // can correct the data and save again.
            if (viewModel.Result.Success)
            {
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                viewModel.Enabled = false;
                customRibbon.ButtonEnabled(false, false);
                return;
            }

            msgbar.SetWarningAlert(viewModel.Result.Message, 5);
        }

        /// <summary>
        /// Evento click para los botones Editar y Cancelar del ribbon.
        /// </summary>
        private void Btn_Click(object sender, RoutedEventArgs e)
        {
            HourPolicyFormPageViewModel viewModel = (HourPolicyFormPageViewModel)DataContext;

            // Senders other than Cancel and Edit fall through both checks and change nothing.
            if (sender == customRibbon.btnCancel)
            {
                viewModel.Enabled = false;
                customRibbon.ButtonEnabled(false, false);
                return;
            }

            if (sender == customRibbon.btnEdit)
            {
                viewModel.Enabled = true;
                customRibbon.ButtonEnabled(true, false);
                return;
            }
        }

        /// <summary>
        /// This passes the typed text to TextBoxHelper for time validation before it reaches the
        /// box.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBoxHelper.TimeValidation(sender as TextBox, e);
        }

        /// <summary>
        /// TextBoxHelper completes the partly typed time when the box loses focus.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBoxHelper.TimeAutocomplete(sender as TextBox);
        }
        #endregion

        private void Page_KeyDown(object sender, KeyEventArgs e)
        {
            HourPolicyFormPageViewModel viewModel = (HourPolicyFormPageViewModel)DataContext;

            // F2, F3 and F4 act only while the form is read-only, and F5 and F7 only while it is
            // being edited.
            if (e.Key == Key.F2 && !viewModel.Enabled)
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
                // Reloading while editing also runs the Cancel path, so the form returns to
                // read-only after the reload starts.
                if (viewModel.LoadCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.LoadCommand.Execute(null);
                    Btn_Click(customRibbon.btnCancel, e);
                }
            }
            else if (e.Key == Key.F7 && viewModel.Enabled)
            {
                // F7 is left unhandled when saving cannot run, so the key keeps bubbling.
                if (viewModel.SaveCommand.CanExecute(null))
                {
                    e.Handled = true;
                    viewModel.SaveCommand.Execute(null);
                }
            }
        }
    }
}
