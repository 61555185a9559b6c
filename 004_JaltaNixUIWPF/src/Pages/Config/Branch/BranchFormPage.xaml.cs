/*
 * Code-behind of the branch form: it wires StandardFormPage, opens the given branch as new or
 * existing, and checks permission against the route its opener passes in.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Config;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Config.Branch;

public partial class BranchFormPage : Page
{
    /// <summary>
    /// Public sizes for a caller that hosts this form in a window or tab.
    /// </summary>
    public const int WindowHeight = 540;
    public const int WindowWidth = 600;

    private readonly string uri;
    private BranchFormPageViewModel ViewModel => (BranchFormPageViewModel)DataContext;

    public BranchFormPage(SucursalViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<Sucursal, SucursalViewModel>(this, customRibbon, ViewModel, msgbar, "Sucursal");
        // Set after Attach and before Open so OpenAsync works on the given branch.
        ViewModel.Item = item;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
