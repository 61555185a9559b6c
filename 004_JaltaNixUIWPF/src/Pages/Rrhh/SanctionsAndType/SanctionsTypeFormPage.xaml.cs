/*
 * Form page for a single sanction type. The caller supplies the item, the new or edit flag and the
 * uri used for the ribbon permission check. The constructor attaches the standard form behaviour,
 * sets the item, and opens it without waiting.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.MessageBoxCustom;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SanctionsAndType;

public partial class SanctionsTypeFormPage : Page
{
    /// <summary>
    /// Callers size the tab holding this page from these constants.
    /// </summary>
    public const int WindowHeight = 370;
    public const int WindowWidth = 600;

    private readonly string uri;
    private SanctionsTypeFormPageViewModel ViewModel => (SanctionsTypeFormPageViewModel)DataContext;

    public SanctionsTypeFormPage(NomTipoSancioneViewModel tipo, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;

        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Tipo de sanción");
        // The item is set before Open, so OpenAsync sees the caller's item.
        ViewModel.Item = tipo;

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
