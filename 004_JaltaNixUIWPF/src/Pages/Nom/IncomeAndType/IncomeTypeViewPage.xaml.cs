/*
 * Lists income types and opens each one in an IncomeTypeFormPage inside a new tab. Page_Loaded
 * checks the ribbon permission and records the frame's source path, or the page's own path when
 * the check returns no frame or source. OpenForm passes that path to the form for its own
 * permission check.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.IncomeAndType
{
    public partial class IncomeTypeViewPage : Page
    {
        private const string FallbackUri = "Pages/Nom/IncomeAndType/IncomeTypeViewPage.xaml";
        
        private IncomeTypeViewPageViewModel ViewModel => (IncomeTypeViewPageViewModel)DataContext;
        /// <summary>
        /// Holds the fallback until Page_Loaded completes, so forms opened earlier still get a
        /// valid path.
        /// </summary>
        private string pageUri = FallbackUri;

        public IncomeTypeViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach<TiposIngreso, TiposIngresoViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e) =>
            pageUri = (await customRibbon.ValidPermision(this))?.Source?.OriginalString ?? FallbackUri;

        private void OpenForm(TiposIngresoViewModel tipo, bool isNew)
        {
            Frame frame = new();
            frame.Navigate(new IncomeTypeFormPage(tipo, isNew, pageUri), System.UriKind.Relative);

            // A new record reads "Nuevo tipo de ingreso"; an existing one with IdTipo 4 reads
            // "Tipo de ingreso 4", which is also the tab's Path.
            string header = isNew ? "Nuevo tipo de ingreso" : $"Tipo de ingreso {tipo.IdTipo}";
            TabItem newTab = new()
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties
                {
                    Height = IncomeTypeFormPage.WindowHeight,
                    Width = IncomeTypeFormPage.WindowWidth,
                    Path = header
                }
            };
            // A main window detaches the tab through DisengageTab, a secondary window adds it to
            // its own tab control, and any other host opens nothing.
            if (Window.GetWindow(this) is MainWindow mainWindow) mainWindow.tabControl.DisengageTab(newTab, false);
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow) secondaryWindow.tabSecondControl.AddTab(newTab, false, null);
        }
    }
}
