/*
 * Lists admonition types through the shared list-page wiring. Each chosen or new type opens in its
 * own form tab, in the main or a secondary window.
 */
namespace JaltaNix.UI.WPF.Pages.Rrhh.AdmonitionAndType;

using System;
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.WPF.Pages.Nom.Admonition;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Data.Models;

public partial class AdmonitionTypeViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/AdmonitionAndType/AdmonitionTypeViewPage.xaml";

    private AdmonitionTypeViewPageViewModel ViewModel => (AdmonitionTypeViewPageViewModel)DataContext;
    /// <summary>
    /// Holds FallbackUri until Page_Loaded reads the hosting frame's source, so forms opened before
    /// that get the fallback.
    /// </summary>
    private string pageUri = FallbackUri;

    //Constructor
    public AdmonitionTypeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomTipoAmonestacion, NomTipoAmonestacionViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    //Methods
    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // A null frame or Source keeps the fallback path.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomTipoAmonestacionViewModel tipo, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new AdmonitionTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);

        // Editing type 5 gives "Tipo de amonestación 5", which is used as both tab header and
        // path.
        var title = isNew ? "Nuevo tipo de amonestación" : $"Tipo de amonestación {tipo.IdTipoAmonestacion}";
        var tab = new TabItem
        {
            Header = title,
            Content = frame,
            Tag = new TabProperties { Height = 370, Width = 600, Path = title }
        };

        // The main window detaches the tab while a secondary window adds it, and any other host
        // opens nothing.
        if (System.Windows.Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tab);
        else if (System.Windows.Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab);
    }
}
