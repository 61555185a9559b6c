/*
 * Closes the payroll period passed to the constructor, whose header view model is handed to the
 * window's view model before any click can happen.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using System.Windows;

namespace JaltaNix.UI.WPF.Pages.Nom.Payroll
{
    /// <summary>
    /// Closes the period PayrollViewPage hands over; the outcome stays shown in the window.
    /// </summary>
    public partial class PayrollCloseWindow : Window
    {
        private PayrollCloseWindowViewModel ViewModel => (PayrollCloseWindowViewModel)DataContext;

        public PayrollCloseWindow(EncabezadoViewModel encabezado)
        {
            InitializeComponent();
            ViewModel.Encabezado = encabezado;
        }

        private async void BtnCerrar_Click(object sender, RoutedEventArgs e)
        {
            // The button stays disabled while the close runs, so it cannot be started twice. It is
            // enabled again for any message other than the exact text "Nomina cerrada.", which
            // allows a retry.
            btnCerrar.IsEnabled = false;
            await ViewModel.ClosePayroll();
            btnCerrar.IsEnabled = ViewModel.Message != "Nomina cerrada.";
        }
    }
}
