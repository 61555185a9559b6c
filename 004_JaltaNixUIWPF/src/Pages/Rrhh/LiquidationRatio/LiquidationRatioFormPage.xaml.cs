/*
 * Edits one liquidation reason through StandardFormPage, with type arguments inferred from the
 * view model. WindowHeight and WindowWidth size the tab that LiquidationRatioViewPage opens, and
 * the uri from that page is used for the permission check on load.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Rrhh;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.Rrhh.LiquidationRatio
{
    public partial class LiquidationRatioFormPage : Page
    {
        public const int WindowHeight = 320;
        public const int WindowWidth = 600;

        private readonly string uri;

        private LiquidationRatioFormPageViewModel ViewModel => (LiquidationRatioFormPageViewModel)DataContext;

        public LiquidationRatioFormPage(RazonLiquidacionViewModel item, bool isNew, string uri)
        {
            InitializeComponent();

            this.uri = uri;

            StandardFormPage.Attach(this, customRibbon, ViewModel, msgbar, "Razón de liquidación");

            // The item is assigned before OpenAsync starts, and isNew picks new or existing mode.
            ViewModel.Item = item;

            Open(isNew);
        }

        /// <summary>
        /// The constructor does not await this, so it returns before the record has been opened.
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
