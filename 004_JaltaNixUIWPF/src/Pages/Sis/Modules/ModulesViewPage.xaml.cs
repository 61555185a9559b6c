/*
 * Code-behind for the module list page. StandardListPage supplies the grid, filter and ribbon
 * behaviour and calls OpenForm to show a record. Page_Loaded records the URI the page was actually
 * loaded from. OpenForm hands that URI to each form it opens.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Sis.Modules
{
    public partial class ModulesViewPage : Page
    {
        private ModulesViewPageViewModel ViewModel => (ModulesViewPageViewModel)DataContext;
        /// <summary>
        /// Default used until Page_Loaded replaces it, and also if a form is opened before loading
        /// finishes.
        /// </summary>
        private string pageUri = "Pages/Sis/Modules/ModulesViewPage.xaml";

        public ModulesViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame? frame = await customRibbon.ValidPermision(this);
            // Falls back to the default literal when no frame is found or the frame has no Source.
            pageUri = frame?.Source?.OriginalString ?? "Pages/Sis/Modules/ModulesViewPage.xaml";
        }

        private void OpenForm(ModuloViewModel item, bool isNew)
        {
            // An existing record's tab title includes its Nombre, for example "Módulo Ventas"; a
            // new record gets a fixed title.
            string title = isNew ? "Nuevo módulo" : $"Módulo {item.Nombre}";
            RecordActions.OpenTab(this, title, new ModulesFormPage(item, isNew, pageUri), ModulesFormPage.WindowHeight, ModulesFormPage.WindowWidth);
        }
    }
}
