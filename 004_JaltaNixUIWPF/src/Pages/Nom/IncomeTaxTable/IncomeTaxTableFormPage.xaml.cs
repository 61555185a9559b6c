/*
 * Edits one ISR table record inside a tab that IncomeTaxTableViewPage opens, and that page reads
 * WindowHeight and WindowWidth to size the tab. The uri from the list page is kept for the
 * permission check when this page loads.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Nom.IncomeTaxTable;

public partial class IncomeTaxTableFormPage : Page
{
    public const int WindowHeight = 560;
    public const int WindowWidth = 640;

    IncomeTaxTableFormPageViewModel ViewModel => (IncomeTaxTableFormPageViewModel)DataContext;
    private readonly string uri;

    public IncomeTaxTableFormPage(NomTablaisrViewModel tabla, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<NomTablaisr, NomTablaisrViewModel>(this, customRibbon, ViewModel, msgbar, "Tabla ISR");
        // The record is assigned before OpenAsync starts, and isNew chooses between new and
        // existing mode.
        ViewModel.Item = tabla;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
