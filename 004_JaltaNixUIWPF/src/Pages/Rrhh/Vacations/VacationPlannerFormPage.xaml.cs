/*
 * Edits the vacation plan. The ribbon's save button runs the view model's
 * GuardarPlanificacionCommand and the other edit buttons are hidden. On load the page subscribes
 * to the view model's Notification and loads data, which shows each result in the message bar.
 * Changing the year date picker reloads the data.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using CommunityToolkit.Mvvm.Input;
using System.Windows.Controls;
using System.Windows;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

/// <summary>
/// Interaction logic for VacationPlannerFormPage.xaml
/// </summary>
public partial class VacationPlannerFormPage : Page
{
    /// <summary>
    /// `as` gives null for any other DataContext type, and the constructor then fails at its first
    /// use of vm.
    /// </summary>
    private VacationPlannerFormPageViewModel _vm => DataContext as VacationPlannerFormPageViewModel;
    public VacationPlannerFormPage()
    {
        InitializeComponent();
        var vm = _vm;
        customRibbon.btnSave.Command = vm.GuardarPlanificacionCommand;
        customRibbon.btnNew.Visibility = Visibility.Collapsed;
        customRibbon.btnCancel.Visibility = Visibility.Collapsed;
        customRibbon.btnEdit.Visibility = Visibility.Collapsed;
        customRibbon.btnDelete.Visibility = Visibility.Collapsed;
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        // Subscribed before LoadDataAsync so the handler is in place while the load runs.
        _vm.Notification += Notification;
        await _vm.LoadDataAsync();
    }

    private void Notification(object sender, EventArgs e)
    {
        // A successful result shows a success alert and any other result a warning, each with the
        // view model's message.
        if (_vm.Result.Success)
            msgbar.SetSuccessAlert(_vm.Result.Message, 4);
        else
            msgbar.SetWarningAlert(_vm.Result.Message, 5);
    }

    private async Task anoDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
        // Marking the event handled stops the routed selection change from reaching parent
        // elements.
        e.Handled = true;
        await _vm.LoadDataAsync();
    }
}
