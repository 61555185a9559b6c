/*
 * Edits one AFP record through StandardFormPage. WindowHeight and WindowWidth are public so a list
 * page can size the tab it opens for this form, and the caller's uri is kept for the permission
 * check on load.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.AFP;

public partial class AFPFormPage : Page
{
    public const int WindowHeight = 280;
    public const int WindowWidth = 600;

    private readonly string uri;
    private AFPFormPageViewModel ViewModel => (AFPFormPageViewModel)DataContext;

    public AFPFormPage(NomAdmFondospViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<NomAdmFondosp, NomAdmFondospViewModel>(this, customRibbon, ViewModel, msgbar, "AFP");
        // The item is assigned after Attach and before OpenAsync starts, and isNew picks new or
        // existing mode.
        ViewModel.Item = item;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
