/*
 * Edits one recognition motive in a tab. The constructor gives the view model the record and a
 * new-or-existing flag. On load, the ribbon's permissions are checked against the list page uri
 * passed in.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Recognition;

public partial class MotiveFormPage : Page
{
    /// <summary>
    /// Tab size in pixels, read by MotiveViewPage when it builds the tab that hosts this form.
    /// </summary>
    public const int WindowHeight = 280;
    public const int WindowWidth = 600;
    private readonly string uri;
    private MotiveFormPageViewModel ViewModel => (MotiveFormPageViewModel)DataContext;

    public MotiveFormPage(MotivoViewModel tipo, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Motivo de reconocimiento");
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
