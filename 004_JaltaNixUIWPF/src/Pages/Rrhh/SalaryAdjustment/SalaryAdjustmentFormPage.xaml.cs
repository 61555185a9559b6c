/*
 * Drives the salary adjustment form. The constructor wires the ribbon, view model and message bar
 * through StandardFormPage.Attach, then starts OpenAsync(true) without blocking. Once the page
 * loads, the ribbon checks permissions against PageUri. The employee and notified-person codes
 * reach the view model either when their text boxes lose focus or when a code is picked in the
 * employee lookup dialog.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.UI.WPF.Windows.RRHH;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SalaryAdjustment;

public partial class SalaryAdjustmentFormPage : Page
{
    private const string PageUri = "Pages/Rrhh/SalaryAdjustment/SalaryAdjustmentFormPage.xaml";
    private SalaryAdjustmentFormPageViewModel ViewModel => (SalaryAdjustmentFormPageViewModel)DataContext;

    public SalaryAdjustmentFormPage()
    {
        InitializeComponent();
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Ajuste salarial");
        // Open is async void, so the constructor returns before OpenAsync completes.
        Open();
    }

    private async void Open() => await ViewModel.OpenAsync(true);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(PageUri);
        // Edit and delete are collapsed only after the awaited permission check has finished.
        customRibbon.btnEdit.Visibility = Visibility.Collapsed;
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
        // Both lookup links share this handler. A cancelled dialog yields null, and then nothing
        // is passed to the view model.
        if (sender == empleadoLink && SelectEmployeeCode() is { } code)
            await ViewModel.SetEmployeeAsync(code);
        else if (sender == notificadoLink && SelectEmployeeCode() is { } notificado)
            await ViewModel.SetNotificadoAsync(notificado);
    }

    /// <summary>
    /// If the sender is not a TextBox, null is passed on unchanged.
    /// </summary>
    private async void EmpleadoTextBox_LostFocus(object sender, RoutedEventArgs e) =>
        await ViewModel.SetEmployeeAsync((sender as TextBox)?.Text);

    private async void NotificadoTextBox_LostFocus(object sender, RoutedEventArgs e) =>
        await ViewModel.SetNotificadoAsync((sender as TextBox)?.Text);

    private static string? SelectEmployeeCode()
    {
        EmployeeConsultationWindow dialog = new();
        // Only a true DialogResult counts. Closing or cancelling the dialog, or confirming with no
        // employee selected, returns null.
        return dialog.ShowDialog() == true ? dialog.SelectedEmployee?.EmpCod : null;
    }
}
