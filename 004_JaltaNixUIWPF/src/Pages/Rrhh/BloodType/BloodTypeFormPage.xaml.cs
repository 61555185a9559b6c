/*
 * Edits one blood-type record. The constructor applies the shared form setup, assigns the record
 * to the view model and starts opening it without waiting. The Loaded handler then checks
 * permission against the URI the list page passed in.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.BloodType;

public partial class BloodTypeFormPage : Page
{
    public const int WindowHeight = 280;
    public const int WindowWidth = 600;
    private readonly string uri;

    private BloodTypeFormPageViewModel ViewModel => (BloodTypeFormPageViewModel)DataContext;

    public BloodTypeFormPage(NomTipoSangreViewModel item, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Tipo de sangre");
        ViewModel.Item = item;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        await customRibbon.ValidPermision(this.uri);
    }
}
