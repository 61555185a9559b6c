/*
 * Form for a stored vacation payment. The view model gets the item and always opens it as existing
 * through OpenAsync(false). After the ribbon is checked against the list's uri, the New and Edit
 * buttons are collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

/// <summary>
/// A stored vacation payment with its pay, read only; it may be deleted.
/// </summary>
public partial class VacationPaymentDetailFormPage : Page
{
    private readonly string uri;

    private VacationPaymentFormPageViewModel ViewModel => (VacationPaymentFormPageViewModel)DataContext;

    public VacationPaymentDetailFormPage(NomVacacioneViewModel pago, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Pago de vacaciones");
        ViewModel.Item = pago;
        Open();
    }

    private async void Open() => await ViewModel.OpenAsync(false);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
        // One chained assignment collapses both buttons; it runs only after the awaited check has
        // finished.
        customRibbon.btnNew.Visibility = customRibbon.btnEdit.Visibility = Visibility.Collapsed;
    }
}
