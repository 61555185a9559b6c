/*
 * Form page for one TSS configuration, an NomAfpViewModel item, built like the training form.
 * Attach wires the ribbon and the message bar, and Item is set before OpenAsync runs with isNew.
 * Page_Loaded awaits ValidPermision with the uri the list page passed in.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.TssConfiguration;

public partial class TssConfigurationFormPage : Page
{
    private readonly string uri;

    private TssConfigurationFormPageViewModel ViewModel => (TssConfigurationFormPageViewModel)DataContext;

    public TssConfigurationFormPage(NomAfpViewModel afp, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<NomAfp, NomAfpViewModel>(this, customRibbon, ViewModel, msgbar, "Configuración TSS");
        ViewModel.Item = afp;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
