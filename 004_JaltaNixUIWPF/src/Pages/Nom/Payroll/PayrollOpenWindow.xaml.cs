/*
 * Opens a payroll period for a chosen payroll type. The constructor stores the type on the view
 * model, and a date-change handler derives the period's end date from that type's day frequency.
 * The save button asks the view model to open the payroll. On success it confirms, reloads the
 * list of an open PayrollViewPage found in a SecondaryWindow or MainWindow tab, and closes;
 * otherwise it shows the view model's message and stays open.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.Utilities.Enums;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollOpenWindow.xaml
    /// </summary>
    public partial class PayrollOpenWindow : Window
    {
        public PayrollOpenWindow(TiposNominaViewModel tiposNominaViewModel)
        {
            InitializeComponent();
            btnGuardar.Click += BtnGuardar_Click;
            // The type is set before any date is picked, so DatePicker_SelectedDateChanged can
            // read its TipoDiasFrecuencia; the cast throws InvalidCastException if the DataContext
            // is another type.
            PayrollOpenWindowViewModel viewModel = (PayrollOpenWindowViewModel)DataContext;
            viewModel.SelectedTipoNomina = tiposNominaViewModel;
        }

        private async void BtnGuardar_Click(object sender, RoutedEventArgs e)
        {
            // Acceder al ViewModel desde el DataContext de la ventana
            PayrollOpenWindowViewModel viewModel = (PayrollOpenWindowViewModel)DataContext;
            await viewModel.OpenPayroll();
            // Success is recognized only by this exact string in Result.Data; any other value,
            // including null or a non-string, takes the error branch.
            if (viewModel.Result.Data as string == "Nomina Aperturada")
            {
                CustomMessageBox customMessageBox = new(MessageType.Success, DialogType.Ok, "La nomina ha sido aperturada")
                {                    
                };
                customMessageBox.ShowDialog();

                // Buscar la instancia existente de PayrollViewPage
                PayrollViewPage payrollView = GetPayrollViewPageContext();
                if (payrollView != null)
                {
                    // The page is refreshed only when its hosting window is a SecondaryWindow or
                    // MainWindow.
                    Boolean isSecondaryWindow = Application.Current.Windows.OfType<SecondaryWindow>().Any(x => x == Window.GetWindow(payrollView));
                    Boolean isMainWindow = Application.Current.Windows.OfType<MainWindow>().Any(x => x == Window.GetWindow(payrollView));
                    if (isSecondaryWindow || isMainWindow)
                    {
                        // Obtener el DataContext de PayrollViewPage
                        PayrollViewPageViewModel payrollViewModel = (PayrollViewPageViewModel)payrollView.DataContext;
                        await payrollViewModel.LoadNomina();
                    }
                }

                // The window closes only after success; on failure it stays open so the user can
                // adjust and retry.
                this.Close();
            }
            else
            {
                // A null Message is shown as an empty string.
                CustomMessageBox customMessageBox = new(MessageType.Error, DialogType.Ok, (viewModel.Result.Message ?? ""))
                {                   
                };
                customMessageBox.ShowDialog();
            }
        }

        /// <summary>
        /// SecondaryWindow is preferred over MainWindow when both host a PayrollViewPage. The
        /// result is the first such page in the chosen window's tabs, or null when none is found.
        /// </summary>
        private PayrollViewPage? GetPayrollViewPageContext()
        {
            // Looks through each tab whose content is a Frame, and each Frame whose content is a
            // PayrollViewPage.
            SecondaryWindow? secondaryWindow = Application.Current.Windows.OfType<SecondaryWindow>().FirstOrDefault(window => window.tabSecondControl.tabControl.Items.OfType<TabItem>().Select(tab => tab.Content).OfType<Frame>().Select(frame => frame.Content).OfType<PayrollViewPage>().Any(s => s != null));

            MainWindow? mainWindow = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault(window => window.tabControl.tabControl.Items.OfType<TabItem>().Select(tab => tab.Content).OfType<Frame>().Select(frame => frame.Content).OfType<PayrollViewPage>().Any(s => s != null));

            CustomControls.CustomTabControl customTabControl = secondaryWindow?.tabSecondControl ?? mainWindow?.tabControl;

            // Repeats the search on the chosen tab control to return the page itself rather than
            // just the window.
            return customTabControl?.tabControl.Items.OfType<TabItem>().Select(tab => tab.Content).OfType<Frame>().Select(frame => frame.Content).OfType<PayrollViewPage>().FirstOrDefault();
        }

        private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            PayrollOpenWindowViewModel viewModel=(PayrollOpenWindowViewModel)DataContext;
            // When no payroll type is selected the value is null, which falls to default and
            // leaves the end date unchanged.
            switch (viewModel.SelectedTipoNomina?.TipoDiasFrecuencia)
            {
                case 7:
                    // Seven-day period inclusive of the start: a start on day 4 ends on day 10.
                    viewModel.SelectedEndDate = viewModel.SelectedStartDate.AddDays(6);
                    break;
                case 15:
                    // Half month: starts up to the 15th end on the 15th, later ones on the month's
                    // last day; year and month come from the start date.
                    viewModel.SelectedEndDate = viewModel.SelectedStartDate.Day <= 15? new DateTime(viewModel.SelectedStartDate.Year, viewModel.SelectedStartDate.Month, 15): new DateTime(viewModel.SelectedStartDate.Year, viewModel.SelectedStartDate.Month, DateTime.DaysInMonth(viewModel.SelectedStartDate.Year, viewModel.SelectedStartDate.Month));
                        break;
                case 30:
                    // Ends on the last day of the start month, so a start on day 9 of a 28-day
                    // month ends on day 28.
                    viewModel.SelectedEndDate = new DateTime(viewModel.SelectedStartDate.Year, viewModel.SelectedStartDate.Month, DateTime.DaysInMonth(viewModel.SelectedStartDate.Year, viewModel.SelectedStartDate.Month));
                    break;
                // Ends on December 31 of the start date's year.
                case 385:
                        viewModel.SelectedEndDate = new DateTime(viewModel.SelectedStartDate.Year, 12, DateTime.DaysInMonth(viewModel.SelectedStartDate.Year, 12));
                    break;
                // Other frequencies leave the end date as it was.
                default:
                    break;
            }
        }
    }
}
