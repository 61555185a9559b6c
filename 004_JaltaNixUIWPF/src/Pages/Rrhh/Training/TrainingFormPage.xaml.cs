/*
 * Form page for one training record. The constructor wires the standard form behaviour through
 * StandardFormPage.Attach, sets the view model's Item and opens it as new or existing. On load,
 * the ribbon is checked against the uri the list page passed in.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Training;

public partial class TrainingFormPage : Page
{
    /// <summary>
    /// TrainingViewPage reads these to size the tab that hosts this form.
    /// </summary>
    public const int WindowHeight = 480;
    public const int WindowWidth = 600;
    private readonly string uri;
    private TrainingFormPageViewModel ViewModel => (TrainingFormPageViewModel)DataContext;

    public TrainingFormPage(CapacitacioneViewModel training, bool isNew, string uri)
    {
        InitializeComponent();
        this.uri = uri;
        StandardFormPage.Attach<Capacitacione, CapacitacioneViewModel>(this, customRibbon, ViewModel, msgbar, "Capacitación");
        ViewModel.Item = training;
        Open(isNew);
    }

    private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

    private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);
}
