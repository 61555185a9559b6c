/*
 * Shows one ARL record for viewing or editing. The constructor stores the caller's URI, wires the
 * page through StandardFormPage, and sets the item on the view model before opening it, so
 * OpenAsync sees that item. Page_Loaded then checks permissions against the stored URI rather than
 * against this page's own path.
 */
using System.Windows;
using System.Windows.Controls;
using AlertBarWpf;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using CustomControls;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.ARL;

public partial class ARLFormPage : Page
{
    public const int WindowHeight = 280;
    public const int WindowWidth = 600;

    private readonly string uri;
    private ARSFormPageViewModel ViewModel => (ARSFormPageViewModel)DataContext;

    public ARLFormPage(NomAdmRiesgoViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;

        StandardFormPage.Attach<Data.Models.NomAdmRiesgo, NomAdmRiesgoViewModel>(
            this, customRibbon, ViewModel, msgbar, "ARL");

        ViewModel.Item = item;
        Open(isNew);
    }

    private async void Open(bool isNew)
    {
        await ViewModel.OpenAsync(isNew);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(uri);
    }
}
