/*
 * Form page for a single academic level. It has the same layout as the sanction-type form:
 * standard form wiring, an item set by the caller, a fire-and-forget open, and a permission check
 * against the caller's uri on Loaded.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.MessageBoxCustom;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SchoolLevel;

public partial class SchoolLevelFormPage : Page
{
    /// <summary>
    /// SchoolLevelViewPage reads these when it sizes the tab it opens for this form.
    /// </summary>
    public const int WindowHeight = 370;
    public const int WindowWidth = 600;

    private readonly string uri;
    private SchoolLevelFormPageViewModel ViewModel => (SchoolLevelFormPageViewModel)DataContext;

    public SchoolLevelFormPage(NomNivelesAcademicoViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;

        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Nivel académico");
        ViewModel.Item = item;

        // The constructor returns before OpenAsync completes.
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
