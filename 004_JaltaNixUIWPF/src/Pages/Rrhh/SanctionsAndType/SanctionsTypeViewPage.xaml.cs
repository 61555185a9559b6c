/*
 * Lists sanction types. StandardListPage.Attach wires the ribbon, grid and message bar, and it
 * receives OpenForm for creating or editing a type. After the permission check on load, the page
 * keeps the URI of the returned frame. Each form opened afterwards receives that URI and appears
 * as a tab in whichever known window hosts the page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;

public partial class SanctionsTypeViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/SanctionsAndType/SanctionsTypeViewPage.xaml";
    private SanctionsTypeViewPageViewModel ViewModel => (SanctionsTypeViewPageViewModel)DataContext;
    /// <summary>
    /// Holds FallbackUri until Page_Loaded replaces it, so a form opened before loading finishes
    /// receives the fallback.
    /// </summary>
    private string pageUri = FallbackUri;

    public SanctionsTypeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // If the check returns no frame or no source, the constant URI is kept.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomTipoSancioneViewModel tipo, bool isNew)
    {
        Frame frame = new();
        frame.Navigate(new SanctionsTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);
        string headerText = isNew ? "Nuevo tipo de sanción" : $"Tipo de sanción {tipo.IdTipoSancion}";

        // The tab header doubles as its Path, for example "Tipo de sanción 4" when editing type 4.
        // The tab is sized 600 wide by 370 high.
        TabItem tabItem = new()
        {
            Header = headerText,
            Content = frame,
            Tag = new TabProperties { Height = 370, Width = 600, Path = headerText }
        };

        // The main window detaches the tab and the secondary window adds it to its own tab
        // control. In any other window the tab is never shown.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tabItem);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tabItem);
    }
}
