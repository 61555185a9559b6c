/*
 * Hosts the form page for one admonition type. The constructor attaches the shared form behaviour
 * to the ribbon, the view model and the message bar, puts the given item on the view model, and
 * opens it as new or existing. When the page loads, the ribbon checks permissions against the uri
 * stored at construction.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Nom.Admonition
{
    /// <summary>
    /// Interaction logic for AdmonitionTypeFormPage.xaml
    /// </summary>
    public partial class AdmonitionTypeFormPage : Page
    {
        public const int WindowHeight = 370;
        public const int WindowWidth = 600;
        private readonly string uri;

        public AdmonitionTypeFormPage(NomTipoAmonestacionViewModel tipo, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            // This runs after InitializeComponent because it uses the named ribbon and message
            // bar, and the DataContext that ViewModel casts.
            StandardFormPage.Attach<NomTipoAmonestacion,
                                    NomTipoAmonestacionViewModel>(this, customRibbon, ViewModel,
                                                                    msgbar, "Tipo de amonestación");
            ViewModel.Item = tipo;
            // Open is async void, so the constructor returns before OpenAsync finishes.
            Open(isNew);
        }

        private AdmonitionTypeFormPageViewModel ViewModel => (AdmonitionTypeFormPageViewModel)DataContext;
        private async void Open(bool isNew)
        {
            await ViewModel.OpenAsync(isNew);
        }
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }
    }
}
