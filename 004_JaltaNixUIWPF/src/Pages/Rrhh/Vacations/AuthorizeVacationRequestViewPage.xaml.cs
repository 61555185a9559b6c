/*
 * List of vacation requests awaiting authorization. StandardListPage.Attach calls OpenForm for a
 * chosen row, and OpenForm opens AuthorizeVacationRequestFormPage in a 470 by 940 tab through
 * RecordActions.OpenTab, titled with the request's SolVacaId. The isNew flag is not passed on. The
 * New button is collapsed after the permission check, so this list opens only existing requests.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Vacations;

/// <summary>
/// The pending requests; a request opens in the authorization form, which approves or declines it.
/// </summary>
public partial class AuthorizeVacationRequestViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/Vacations/AuthorizeVacationRequestViewPage.xaml";
    private string pageUri = FallbackUri;

    private AuthorizeVacationRequestViewPageViewModel ViewModel => (AuthorizeVacationRequestViewPageViewModel)DataContext;

    public AuthorizeVacationRequestViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        customRibbon.btnNew.Visibility = Visibility.Collapsed;
    }

    private void OpenForm(NomSolicitudVacacioneViewModel solicitud, bool isNew) =>
        RecordActions.OpenTab(this, $"Autorizar solicitud {solicitud.SolVacaId}", new AuthorizeVacationRequestFormPage(solicitud, pageUri), 470, 940);
}
