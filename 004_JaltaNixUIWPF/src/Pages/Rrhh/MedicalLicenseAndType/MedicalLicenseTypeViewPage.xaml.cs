/*
 * Lists medical license types through StandardListPage, which connects the ribbon, view model,
 * filter grid and message bar, and calls OpenForm to create or edit a type. Page_Loaded checks
 * permissions through the ribbon and keeps the returned frame's source URI, and OpenForm hands
 * that URI to every form page it opens. Each form opens in a new tab: a main window detaches it,
 * and a secondary window adds it to its own tab control.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.MedicalLicenseAndType;

public partial class MedicalLicenseTypeViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/MedicalLicenseAndType/MedicalLicenseTypeViewPage.xaml";

    private MedicalLicenseTypeViewPageViewModel ViewModel => (MedicalLicenseTypeViewPageViewModel)DataContext;
    /// <summary>
    /// Starts at the fallback, so a form opened before the async Page_Loaded completes, or when no
    /// frame or source comes back, still receives a URI.
    /// </summary>
    private string pageUri = FallbackUri;

    public MedicalLicenseTypeViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<NomTiposLicenciasMedica, NomTiposLicenciasMedicaViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(NomTiposLicenciasMedicaViewModel? tipo, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new MedicalLicenseTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);
        
        // A non-new call must pass a non-null type; for example id 3 gives the header "Tipo de
        // licencia 3", which is also used as the tab's Path.
        string key = isNew ? "Nuevo tipo de licencia" : $"Tipo de licencia {tipo!.IdTipoLicencia}";
        TabItem tab = new TabItem
        {
            Header = key,
            Content = frame,
            Tag = new TabProperties { Height = 480, Width = 600, Path = key }
        };

        if (Window.GetWindow(this) is MainWindow mainWindow)
        {
            mainWindow.tabControl.DisengageTab(tab, false);
        }
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
        {
            secondaryWindow.tabSecondControl.AddTab(tab, false);
        }
    }
}
