/*
 * Lists liquidation reasons and opens each one in a LiquidationRatioFormPage tab sized by that
 * form's constants. Page_Loaded replaces pageUri with the frame path from the permission check, or
 * with FallbackUri when none is returned, and OpenForm passes it to the form.
 */
using System;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.Rrhh.LiquidationRatio
{
    public partial class LiquidationRatioViewPage : Page
    {
        private LiquidationRatioViewPageViewModel ViewModel => (LiquidationRatioViewPageViewModel)DataContext;
        /// <summary>
        /// Starts at FallbackUri, so forms opened before Page_Loaded completes still get a path.
        /// </summary>
        private string pageUri = FallbackUri;
        private const string FallbackUri = "Pages/Rrhh/LiquidationRatio/LiquidationRatioViewPage.xaml";

        public LiquidationRatioViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var frame = await customRibbon.ValidPermision(this);
            pageUri = frame?.Source?.OriginalString ?? FallbackUri;
        }

        private void OpenForm(RazonLiquidacionViewModel item, bool isNew)
        {
            Frame frame = new();
            frame.Navigate(new LiquidationRatioFormPage(item, isNew, pageUri), UriKind.Relative);

            // A new record reads "Nueva razón de liquidación"; an existing one with Id 2 reads
            // "Razón de liquidación 2", which is also the tab's Path.
            string tabName = isNew ? "Nueva razón de liquidación" : $"Razón de liquidación {item.Id}";
            TabItem page = new()
            {
                Header = tabName,
                Content = frame,
                Tag = new TabProperties() { Height = LiquidationRatioFormPage.WindowHeight, Width = LiquidationRatioFormPage.WindowWidth, Path = tabName }
            };

            // A host window of any other type opens no tab.
            if (Window.GetWindow(this) is MainWindow mainWindow)
                mainWindow.tabControl.DisengageTab(page, false);
            else if (Window.GetWindow(this) is SecondaryWindow secondaryWindow)
                secondaryWindow.tabSecondControl.AddTab(page, false, null);
        }
    }
}
