/*
 * Edits one institution record through StandardFormPage. WindowHeight and WindowWidth let
 * InstitutionViewPage size the tab it opens, and the uri from that list page is used for the
 * permission check on load.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Institution;

public partial class InstitutionFormPage : Page
{
    public const int WindowHeight = 280;
    public const int WindowWidth = 600;

    private readonly string uri;
    private InstitutionFormPageViewModel ViewModel => (InstitutionFormPageViewModel)DataContext;

    public InstitutionFormPage(CentroViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<Centro, CentroViewModel>(this, customRibbon, ViewModel, msgbar, "Institución");
        // The item is set after Attach and before OpenAsync starts, and isNew picks new or
        // existing mode.
        ViewModel.Item = item;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
