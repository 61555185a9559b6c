/*
 * Lists academic levels. StandardListPage provides the grid, ribbon and messaging, and calls
 * OpenForm to edit or create an entry. On Loaded, the permission check returns the hosting frame,
 * and its source address is stored for each form this page opens.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.MessageBoxCustom;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Utilities.Enums;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.SchoolLevel;

public partial class SchoolLevelViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/SchoolLevel/SchoolLevelViewPage.xaml";
    /// <summary>
    /// Stays at the fallback until Page_Loaded finishes, so a form opened earlier receives the
    /// fallback address.
    /// </summary>
    private string pageUri = FallbackUri;

    private SchoolLevelViewPageViewModel ViewModel => (SchoolLevelViewPageViewModel)DataContext;

    public SchoolLevelViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // Either a null frame or a null Source keeps the fallback.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh.NomNivelesAcademicoViewModel item, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new SchoolLevelFormPage(item, isNew, pageUri), UriKind.Relative);

        // An existing item gets a header such as "Nivel académico 5" for NivelId 5; the header
        // also serves as the tab's Path.
        string header = isNew ? "Nuevo nivel académico" : $"Nivel académico {item.NivelId}";
        var tab = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties
            {
                Height = SchoolLevelFormPage.WindowHeight,
                Width = SchoolLevelFormPage.WindowWidth,
                Path = header
            }
        };

        // Inside the main window the tab is disengaged; inside a secondary window it is added; in
        // any other window no tab is shown.
        if (Window.GetWindow(this) is MainWindow window)
            window.tabControl.DisengageTab(tab);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab);
    }
}
