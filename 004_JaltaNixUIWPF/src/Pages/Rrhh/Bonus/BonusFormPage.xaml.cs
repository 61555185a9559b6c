/*
 * Edits bonus amounts over a period. The constructor sets default dates, subscribes to the view
 * model's notifications, starts loading the payroll list and hides every ribbon button except
 * Save. A cell change recalculates the totals, and each notification shows the view model's Result
 * on the message bar. The payroll link opens the payroll-type list in a tab and then reloads the
 * payroll list.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Bonus;

public partial class BonusFormPage : Page
{
    public BonusFormPage()
    {
        InitializeComponent();

        BonusFormPageViewModel vm = (BonusFormPageViewModel)DataContext;
        // The default period runs from one year before now up to now, and the listed month is the
        // current one.
        vm.StartYearSelected = DateTime.Now.AddYears(-1);
        vm.EndYearSelected = DateTime.Now;
        vm.MonthToList = DateTime.Now;

        vm.Notification += Notification;
        PerformLoadNomina(vm);
        customRibbon.btnSave.Command = vm.SaveCommand;
        customRibbon.btnEdit.Visibility = Visibility.Collapsed;
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        customRibbon.btnNew.Visibility = Visibility.Collapsed;
        customRibbon.btnCancel.Visibility = Visibility.Collapsed;
    }

    private async void PerformLoadNomina(BonusFormPageViewModel viewModel)
    {
        await viewModel.LoadNomina();
    }
    private void bonificacionDataGrid_CurrentCellChanged(object sender, EventArgs e)
    {
        var viewModel = (BonusFormPageViewModel)DataContext;
        viewModel.CalculateTotals();
    }
    private void Notification(object sender, EventArgs  e)
    {
        BonusFormPageViewModel viewModel = (BonusFormPageViewModel)DataContext;
        msgbar.Clear();

        if (viewModel.Result.Success)
        {
            msgbar.SetSuccessAlert(viewModel.Result.Message, 3);
            // After success the ribbon buttons are disabled; a failure leaves them enabled and
            // passes 5 instead of 3 to the alert.
            customRibbon.ButtonEnabled(false);
        }
        else
            msgbar.SetWarningAlert(viewModel.Result.Message, 5);

    }
    private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
    {
        // Setting Handled blocks any input that contains a non-digit, so "7" gets through but "a",
        // "-" or "," are stopped.
        Regex regex = new Regex("[^0-9]+");
        e.Handled = regex.IsMatch(e.Text);
    }
    private async void nominaLink_Click(object sender, RoutedEventArgs e) => await OpenRegisterPageAsync(true);
    private async Task OpenRegisterPageAsync(bool isNew = false)
    {
        var viewModel = (BonusFormPageViewModel)DataContext;
        TabItem nuevoTab = new TabItem { Header = "Edit. Tipos Nomina" };
        Frame frame = new Frame();
        frame.Navigate(new Uri("/Pages/Nom/PayrollType/PayrollTypeViewPage.xaml", UriKind.RelativeOrAbsolute));
        nuevoTab.Content = frame;
        nuevoTab.Tag = new TabProperties { Height = 600, Width = 930 };

        bool result = false;
        // The main-window path sets result to true straight away. A secondary window reports it
        // through DisengageTabAsync. In any other window result stays false and the payroll list
        // is not reloaded.
        var window = Window.GetWindow(this);
        if (window is MainWindow mainWindow1)
        {
            mainWindow1.tabControl.DisengageTab(nuevoTab);
            result = true;
        }
        else if (window is SecondaryWindow secondaryWindow)
            result = await secondaryWindow.tabSecondControl.DisengageTabAsync(nuevoTab);

        if (result)
            await Task.Run(()=> viewModel.LoadNomina());
    }

    private void Page_KeyDown(object sender, KeyEventArgs e)
    {
    }

}
