/*
 * Lists recognition motives and opens each one, new or existing, in a MotiveFormPage hosted in a
 * tab. The page uri resolved on load is handed to every form opened afterwards, which uses it for
 * its own permission check.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.Recognition;

public partial class MotiveViewPage : Page
{
    private const string FallbackUri = "Pages/Rrhh/RecognitionAndType/MotiveViewPage.xaml";
    /// <summary>
    /// prd por defecto
    /// </summary>
    private string pageUri = "Pages/Rrhh/RecognitionAndType/MotiveViewPage.xaml";
    private MotiveViewPageViewModel ViewModel => (MotiveViewPageViewModel)DataContext;

    public MotiveViewPage()
    {
        InitializeComponent();
        StandardListPage.Attach<Data.Models.Motivo, MotivoViewModel>(
            this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    private async void Page_Loaded(object sender, RoutedEventArgs e)
    {
        var frame = await customRibbon.ValidPermision(this);
        // Falls back to the constant when ValidPermision yields no frame or the frame has no
        // Source. A form opened before Loaded runs gets the initial field value.
        pageUri = frame?.Source?.OriginalString ?? FallbackUri;
    }

    private void OpenForm(MotivoViewModel tipo, bool isNew)
    {
        var frame = new Frame();
        frame.Navigate(new MotiveFormPage(tipo, isNew, pageUri), UriKind.Relative);
        // For example, an existing motive with Id 12 gets the header "Motivo de reconocimiento
        // 12", which is also stored as the tab's Path.
        var header = isNew ? "Nuevo motivo de reconocimiento" : $"Motivo de reconocimiento {tipo.Id}";
        var tab = new TabItem
        {
            Header = header,
            Content = frame,
            Tag = new TabProperties
            {
                Height = MotiveFormPage.WindowHeight,
                Width = MotiveFormPage.WindowWidth,
                Path = header
            }
        };

        // When the page sits in a window that is neither MainWindow nor SecondaryWindow, the tab
        // is added nowhere and the new form is dropped.
        if (Window.GetWindow(this) is MainWindow mainWindow)
            mainWindow.tabControl.DisengageTab(tab, false);
        else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
            secondaryWindow.tabSecondControl.AddTab(tab, false);
    }
}
