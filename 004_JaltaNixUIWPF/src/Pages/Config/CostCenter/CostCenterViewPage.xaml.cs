/*
 * Cost center list: StandardListPage wires the ribbon, grid and message bar, and its open callback
 * builds a tab holding CostCenterFormPage. The page's frame URI is read once the permission check
 * returns and is passed to the form for its own check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Config.CostCenter;

public partial class CostCenterViewPage : Page
{
    private const string FallbackUri = "Pages/Config/CostCenter/CostCenterViewPage.xaml";
    private CostCenterViewPageViewModel ViewModel => (CostCenterViewPageViewModel)DataContext;
    /// <summary>
    /// Stays at the fallback until Page_Loaded finishes, or when the frame has no source.
    /// </summary>
    private string pageUri = FallbackUri;

    public CostCenterViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Cntrecen, CntrecenViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(CntrecenViewModel item, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new CostCenterFormPage(item, isNew, pageUri), UriKind.Relative);
        // An existing center's number is trimmed, so " 01 " gives "Centro de costo 01".
        string header = isNew ? "Nuevo centro de costo" : $"Centro de costo {item.Numecen?.Trim()}";
        var tabItem = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties { Height = CostCenterFormPage.WindowHeight, Width = CostCenterFormPage.WindowWidth, Path = header }
        };
        // From the main window the tab goes through DisengageTab; inside a secondary window it is
        // added there; in any other window nothing opens.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }
}
