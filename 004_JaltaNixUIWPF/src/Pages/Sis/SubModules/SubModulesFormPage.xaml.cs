/*
 * Edit form for one SubModuloViewModel, following the same order as the screens form. The view
 * model comes from the XAML DataContext, shared behaviour is attached with the label "Sub módulo",
 * the item is set and the open then starts. Ribbon permissions are validated against the caller's
 * uri once the page has loaded.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.SubModules
{
    /// <summary>
    /// Interaction logic for SubModulesFormPage.xaml
    /// </summary>
    public partial class SubModulesFormPage : Page
    {
        public const string Route = "Pages/Sis/SubModules/SubModulesViewPage.xaml";
        public const int WindowHeight = 300;
        public const int WindowWidth = 600;
        private readonly string uri;
        private SubModulesFormPageViewModel ViewModel => (SubModulesFormPageViewModel)DataContext;

        public SubModulesFormPage(SubModuloViewModel item, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;
            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Sub módulo");
            ViewModel.Item = item;
            Open(isNew);
        }

        /// <summary>
        /// Async void means the constructor returns at once and OpenAsync exceptions never reach
        /// the page's creator.
        /// </summary>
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
