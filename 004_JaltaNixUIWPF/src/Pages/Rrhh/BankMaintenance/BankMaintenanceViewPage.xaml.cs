/*
 * Lists banks in a filterable grid and opens each one in its own tab. StandardListPage wires the
 * page, ribbon, view model, grid and message bar together, and calls OpenForm with the chosen bank
 * and a new-or-edit flag. Page_Loaded checks permissions and keeps the frame's source URI, which
 * each form page receives.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AlertBarWpf;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cxc;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using CustomControls;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.BankMaintenance;

public partial class BankMaintenanceViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/BankMaintenance/BankMaintenanceViewPage.xaml";
    private BankMaintenanceViewPageViewModel ViewModel => (BankMaintenanceViewPageViewModel)DataContext;
    private string pageUri = FallbackUri;

    public BankMaintenanceViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Data.Models.CxcBanco, CxcBancoViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // Until Page_Loaded gets this far, or if no frame or source comes back, pageUri stays the
        // page's own XAML path.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(CxcBancoViewModel banco, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new BankMaintenanceFormPage(banco, isNew, pageUri), UriKind.Relative);

        // The bank code is trimmed for the header, so a code of "  12 " gives "Banco 12", and a
        // null code gives "Banco ".
        string path = isNew ? "Nuevo banco" : $"Banco {banco.BancCodigo?.Trim()}";
        var tabItem = new TabItem
        {
            Header  = path,
            Content = frame,
            Tag     = new TabProperties { Height = 280, Width = 600, Path = path }
        };

        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }
}
