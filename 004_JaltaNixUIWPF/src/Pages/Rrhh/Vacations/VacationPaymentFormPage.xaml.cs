/*
 * Form for a vacation payment that uses the same view model type as the detail page, but opens as
 * new or existing as isNew says and keeps the ribbon's New and Edit buttons.
 * StandardFormPage.Attach wires the ribbon and the message bar before the item is set and opened.
 * On load, the ribbon is checked against the uri from the list page.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

/// <summary>
/// A new vacation payment, saved through the form base.
/// </summary>
public partial class VacationPaymentFormPage : Page
{
    private readonly string uri;

    private VacationPaymentFormPageViewModel ViewModel => (VacationPaymentFormPageViewModel)DataContext;

    public VacationPaymentFormPage(NomVacacioneViewModel pago, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Pago de vacaciones");
        ViewModel.Item = pago;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
