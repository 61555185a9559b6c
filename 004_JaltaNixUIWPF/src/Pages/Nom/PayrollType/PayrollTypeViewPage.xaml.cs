using JaltaNix.UI.BusinessLogic.ViewModels.Models.Nom;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom;
using JaltaNix.UI.WPF.CustomControls;
using JaltaNix.UI.WPF.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Windows;
using System.Windows.Controls;
using Page = System.Windows.Controls.Page;

namespace JaltaNix.UI.WPF.Pages.Nom.PayrollType
{
    public partial class PayrollTypeViewPage : Page
    {
        // Fallback por si por algún motivo no se puede resolver el uri de la página en
        // tiempo de ejecución; el valor real se obtiene del Frame que navega esta página.
        private const string FallbackUri = "Pages/Nom/PayrollType/PayrollTypeViewPage.xaml";

        /// <summary>
        /// Resolved on every access and cast from DataContext, so it is only usable after
        /// InitializeComponent has set the DataContext from the XAML.
        /// </summary>
        private PayrollTypeViewPageViewModel ViewModel => (PayrollTypeViewPageViewModel)DataContext;
        private string pageUri = FallbackUri;

        public PayrollTypeViewPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent: it reads the ViewModel, the ribbon, the grid and
            // the message bar, which exist only once the XAML is loaded.
            StandardListPage.Attach<Data.Models.TiposNomina, TiposNominaViewModel>(
                this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        // Resolvemos el uri de la propia página al validar los permisos.
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            // Until Page_Loaded finishes, pageUri holds the fallback, so a form opened earlier
            // gets the fallback path.
            pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        }

        // Abre el detalle de un tipo de nómina en su propia pestaña.
        private void OpenForm(TiposNominaViewModel tipo, bool isNew)
        {
            var frame = new Frame();
            // Each record gets its own Frame, so several forms can be open at once, each one
            // passing this page's uri on to its form.
            frame.Navigate(new PayrollTypeFormPage(tipo, isNew, pageUri), UriKind.Relative);

            string header = isNew ? "Nuevo tipo de nómina" : $"Tipo de nómina {tipo.Id}";
            var tab = new TabItem
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties
                {
                    Height = 760,
                    Width = 720,
                    Path = header
                }
            };

            // In the main window the tab is detached into its own window; in a secondary window it
            // is added as a tab there. In any other host nothing is opened.
            if (Window.GetWindow(this) is MainWindow main)
                main.tabControl.DisengageTab(tab, false);
            else if (Window.GetWindow(this) is SecondaryWindow secondary)
                secondary.tabSecondControl.AddTab(tab, false, null);
        }
    }
}
