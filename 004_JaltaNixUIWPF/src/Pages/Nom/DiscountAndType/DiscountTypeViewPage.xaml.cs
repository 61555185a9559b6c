/*
 * List page for discount types. StandardListPage.Attach wires the ribbon, the filter grid and the
 * message bar, and passes OpenForm as the callback for new and existing records. On load, the
 * permission check returns the page's navigation source, and its URI is kept in pageUri for every
 * form opened later. OpenForm puts a DiscountTypeFormPage inside a new Frame, wraps the Frame in a
 * tab and hands the tab to whichever window type owns this page.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Base;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.DiscountAndType
{
    public partial class DiscountTypeViewPage : Page
    {
        private const string FallbackUri = "Pages/Nom/DiscountAndType/DiscountTypeViewPage.xaml";
        // Acceso tipado al ViewModel del page.
        private DiscountTypeViewPageViewModel ViewModel => (DiscountTypeViewPageViewModel)DataContext;
        /// <summary>
        /// Starts at the fallback, so OpenForm has a URI even before Page_Loaded finishes or when
        /// the check returns no source.
        /// </summary>
        private string pageUri = FallbackUri;

        public DiscountTypeViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach<TiposDescuento, TiposDescuentoViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        // Validación de permiso al cargar la página.
        private async void Page_Loaded(object sender, RoutedEventArgs e) =>
            pageUri = (await customRibbon.ValidPermision(this))?.Source?.OriginalString ?? FallbackUri;

        private void OpenForm(TiposDescuentoViewModel tipo, bool isNew)
        {
            Frame frame = new();
            frame.Navigate(new DiscountTypeFormPage(tipo, isNew, pageUri), System.UriKind.Relative);

            // The header also serves as the tab's Path. For an existing type with IdTipo 7, it is
            // "Tipo de descuento 7".
            string header = isNew ? "Nuevo tipo de descuento" : $"Tipo de descuento {tipo.IdTipo}";
            TabItem newTab = new()
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties
                {
                    Height = DiscountTypeFormPage.WindowHeight,
                    Width = DiscountTypeFormPage.WindowWidth,
                    Path = header
                }
            };
            // A MainWindow gets the tab through DisengageTab, and a SecondaryWindow gets it
            // through AddTab. In any other window, the tab is not added.
            if (Window.GetWindow(this) is MainWindow mainWindow) mainWindow.tabControl.DisengageTab(newTab, false);
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow) secondaryWindow.tabSecondControl.AddTab(newTab, false, null);
        }
    }
}
