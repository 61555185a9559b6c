/*
 * Branch list page with the same load pattern as the schedule list: the permission check on load
 * gives the frame URI that forms opened later receive. OpenForm builds the tab itself. It creates
 * a Frame showing the branch form, wraps it in a TabItem whose TabProperties give a 540 by 600
 * size, and passes the tab to whichever known window hosts this page.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Config;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;
using JaltaNix.UI.WPF.Utilities;
using FilterDataGrid;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.WPF.Pages.Config.Branch
{
    public partial class BranchViewPage : System.Windows.Controls.Page
    {
        private const string FallbackUri = "Pages/Config/Branch/BranchViewPage.xaml";

        private BranchViewPageViewModel ViewModel => (BranchViewPageViewModel)DataContext;

        /// <summary>
        /// Starts at the fallback, so forms opened before the load check finishes still receive a
        /// URI.
        /// </summary>
        private string pageUri = BranchViewPage.FallbackUri;

        public BranchViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<Sucursal, SucursalViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame frame = await customRibbon.ValidPermision(this);
            pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        }

        private void OpenForm(SucursalViewModel sucursal, bool isNew)
        {
            Frame frame = new();
            frame.Navigate(new BranchFormPage(sucursal, isNew, pageUri), UriKind.Relative);

            // The branch code is trimmed; a null code gives the header "Sucursal " with nothing
            // after it.
            string header = isNew ? "Nueva sucursal" : $"Sucursal {sucursal.CodigoSucursal?.Trim()}";
            TabItem tabItem = new()
            {
                Header = header,
                Content = frame,
                Tag = new TabProperties { Height = 540, Width = 600, Path = header }
            };

            // The main window passes the tab to DisengageTab and a secondary window calls AddTab;
            // if the page sits in neither window type, no tab is added.
            if (Window.GetWindow(this) is MainWindow mainWindow)
                mainWindow.tabControl.DisengageTab(tabItem, false);
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
                secondaryWindow.tabSecondControl.AddTab(tabItem, false);
        }
    }
}
