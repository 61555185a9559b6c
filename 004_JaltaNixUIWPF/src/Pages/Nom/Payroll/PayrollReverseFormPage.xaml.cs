/*
 * Reverses a payroll. The page hides the other ribbon buttons, repurposes Save as a Reversar
 * action, and starts loading the payroll list. Reversal runs only after an authorization window
 * returns true. The view model reports the outcome through its Notification event, which shows an
 * alert and, on success, reloads the list and clears the form.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.Utilities.Enums;
using MahApps.Metro.IconPacks;
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollReverseFormPage.xaml
    /// </summary>
    public partial class PayrollReverseFormPage : Page
    {
        public PayrollReverseFormPage()
        {
            InitializeComponent();
            PayrollReverseFormPageViewModel viewModel = (PayrollReverseFormPageViewModel)DataContext;
            // Subscribed before loading so results raised by the view model reach the message bar.
            viewModel.Notification += Notification;
            //CONFIGURACION DE LOS BOTONES DEL RIBBON
            customRibbon.btnNew.Visibility = Visibility.Collapsed;
            customRibbon.btnCancel.Visibility = Visibility.Collapsed;
            customRibbon.btnEdit.Visibility = Visibility.Collapsed;
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;

            customRibbon.btnSave.Label = "Reversar";
            customRibbon.btnSave.ToolTip = "Reversar nómina";
            customRibbon.btnSave.SetIcon(PackIconMaterialKind.AlertOutline, "AppWarningBrush");

            customRibbon.btnSave.Click += Btn_Click;
            // Fire-and-forget: the constructor returns before the payroll list has loaded.
            PerformLoad(viewModel);
        }

        private async void PerformLoad(PayrollReverseFormPageViewModel viewModel)
        {
            await viewModel.GetPayrolls();
        }

        private async void Btn_Click(object sender, RoutedEventArgs e)
        {
            // Acceder al ViewModel desde el DataContext de la ventana
            PayrollReverseFormPageViewModel viewModel = (PayrollReverseFormPageViewModel)DataContext;
            if (sender == customRibbon.btnSave)
            {
                AuthorizationWindow authorizationWindow = new();
                // The authorization window receives the password it checks against from the view
                // model.
                authorizationWindow.securePassword = viewModel.GetAuthorizationPassword();
                bool? result = authorizationWindow.ShowDialog();
                // Reversal proceeds only when the dialog returns true.
                if (result.Value)
                {
                    await viewModel.ProccesPayroll();
                }
            }
        }

        private async void Notification(object? sender, EventArgs e)
        {
            PayrollReverseFormPageViewModel viewModel = (PayrollReverseFormPageViewModel)DataContext;
            // Clears any earlier alert so only the latest result shows.
            msgbar.Clear();
            if (viewModel.Result.Success)
            {
                msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
                await viewModel.GetPayrolls();
                // Replacing the model with a new instance resets the reversal form after success.
                viewModel.RevertirNomina = new RevertirNominaViewModel();
            }
            else
            {
                // Failures use a warning alert with a longer duration argument than success.
                msgbar.SetWarningAlert(viewModel.Result.Message, 5);
            }

        }
    }
}
