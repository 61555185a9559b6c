/*
 * Edits an employee's holiday entries through the shared StandardFormPage wiring, and the
 * constructor opens the page straight into new-record mode.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.EmployeeHolidays;

public partial class EmployeeHolidaysPage : Page
{
    EmployeeHolidaysPageViewModel ViewModel => (EmployeeHolidaysPageViewModel)DataContext;

    public EmployeeHolidaysPage()
    {
        InitializeComponent();
        StandardFormPage.Attach<OtrosIngreso, PayrollMovementRow>(this, customRibbon, ViewModel, msgbar, "Empleado días festivos");
        Open();
    }

    /// <summary>
    /// The call is not awaited by the constructor, so construction returns before OpenAsync
    /// finishes.
    /// </summary>
    private async void Open() => await ViewModel.OpenAsync(true);

    private async void Page_Loaded(object sender, RoutedEventArgs e) =>
        await customRibbon.ValidPermision("Pages/Nom/EmployeeHolidays/EmployeeHolidaysPage.xaml");

    /// <summary>
    /// The cast requires this handler to be attached only to a TextBox; the untrimmed text goes to
    /// SetEmployeeAsync.
    /// </summary>
    private async void EmployeeCode_LostFocus(object sender, RoutedEventArgs e) =>
        await ViewModel.SetEmployeeAsync(((TextBox)sender).Text);
}
