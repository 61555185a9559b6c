/*
 * List page of trainings, wired through StandardListPage.Attach, which calls OpenForm for a new or
 * a chosen record. Page_Loaded stores the hosting frame's source as pageUri and falls back to this
 * page's own route. OpenForm passes that uri to TrainingFormPage, so the form checks its ribbon
 * against the list's route. The form sits in a frame inside a tab sized by the form's constants; a
 * main window disengages the tab, and a secondary window adds it.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Training;

/// <summary>
/// Trainings of the company (menu route Pages/Rrhh/Training/TrainingViewPage.xaml).
/// </summary>
public partial class TrainingViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/Training/TrainingViewPage.xaml";
    private TrainingViewPageViewModel ViewModel => (TrainingViewPageViewModel)DataContext;
    private string pageUri = FallbackUri;

    public TrainingViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Capacitacione, CapacitacioneViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // If either the frame or its Source is null, the fallback route is kept.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(CapacitacioneViewModel training, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new TrainingFormPage(training, isNew, pageUri), UriKind.Relative);
        string header = isNew ? "Nueva capacitación" : $"Capacitación {training.Id}";
        var tab = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties { Height = TrainingFormPage.WindowHeight, Width = TrainingFormPage.WindowWidth, Path = header }
        };
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tab);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab);
    }
}
