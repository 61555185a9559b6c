/*
 * Edits one job-title record. The constructor applies the shared form setup, sets the view model's
 * item and starts opening it without waiting. On load, the form checks permission against the URI
 * of the list page that opened it.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Charges;

public partial class ChargeFormPage : Page
{
    public const int WindowHeight = 370;
    public const int WindowWidth = 600;
    private readonly string uri;

    private ChargeFormPageViewModel ViewModel => (ChargeFormPageViewModel)DataContext;

    public ChargeFormPage(NomCargoViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Cargo");
        ViewModel.Item = item;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(this.uri);
    }
}
