/*
 * List page of sub-modules that opens SubModulesFormPage in a tab through RecordActions.OpenTab.
 * The tab is sized by the form's WindowHeight and WindowWidth and titled with the item's Nombre,
 * unless the item is new. pageUri starts as SubModulesFormPage.Route and, on load, is replaced by
 * the hosting frame's source when one exists. The form receives pageUri for its own permission
 * check.
 */
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Sis;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Sis.SubModules
{
    /// <summary>
    /// The menu's route "Sub Modulos": lists sub-modules and opens SubModulesFormPage.
    /// </summary>
    public partial class SubModulesViewPage : Page
    {
        private SubModulesViewPageViewModel ViewModel => (SubModulesViewPageViewModel)DataContext;
        private string pageUri = SubModulesFormPage.Route;

        public SubModulesViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame? frame = await customRibbon.ValidPermision(this);
            pageUri = frame?.Source?.OriginalString ?? SubModulesFormPage.Route;
        }

        private void OpenForm(SubModuloViewModel item, bool isNew)
        {
            string title = isNew ? "Nuevo sub módulo" : "Sub módulo " + item.Nombre;
            RecordActions.OpenTab(this, title, new SubModulesFormPage(item, isNew, pageUri), SubModulesFormPage.WindowHeight, SubModulesFormPage.WindowWidth);
        }
    }
}
