/*
 * Shows the edit form for one cost center. The constructor attaches the shared standard-form
 * behaviour, sets the record on the view model and starts opening it in new or edit mode without
 * waiting for that to finish. When the page loads, the ribbon checks permissions against the uri
 * passed in. The code link opens a search dialog of cost centers and loads the one the user picks.
 */
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.Config;
using JaltaNix.UI.WPF.Utilities;
using CustomControls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace JaltaNix.UI.WPF.Pages.Config.CostCenter
{
    /// <summary>
    /// Interaction logic for CostCenterFormPage.xaml
    /// </summary>
    public partial class CostCenterFormPage : Page
    {
        public const int WindowHeight = 500;
        public const int WindowWidth = 600;
        private readonly string uri;

        /// <summary>
        /// The cast assumes the XAML sets a CenterCostFormPageViewModel as DataContext.
        /// </summary>
        private CenterCostFormPageViewModel ViewModel => (CenterCostFormPageViewModel)DataContext;
        
        public CostCenterFormPage(CntrecenViewModel centro, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;

            // This runs after InitializeComponent because it needs customRibbon and msgbar, which
            // exist only once the XAML has loaded.
            StandardFormPage.Attach<Cntrecen, CntrecenViewModel>(this, customRibbon, ViewModel, msgbar, "Centro de costo");
            ViewModel.Centro = centro;
            
            // Open is async void, so the constructor returns before OpenAsync completes.
            Open(isNew);
        }

        private async void Open(bool isNew)
        {
            await ViewModel.OpenAsync(isNew);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            await customRibbon.ValidPermision(uri);
        }

        private async void CodeLink_Click(object sender, RoutedEventArgs e)
        {
            List<GenericColumn> columns =
            [
                new GenericColumn("Numecen", "Número", true),
                new GenericColumn("Desccen", "Descripción", true),
                new GenericColumn("Encacen", "Encargado", true),
            ];

            GenericSearchWindow window = new("Consulta de centros de costo", CollectionViewSource.GetDefaultView(await ViewModel.GetLookupAsync()), columns, 800, 450);
            // Only a confirmed dialog with a CntrecenViewModel selected reloads the form, by its
            // Numecen; cancelling leaves the form unchanged.
            if (window.ShowDialog() == true && window.selectedItem is CntrecenViewModel selected)
                await ViewModel.LoadRecordAsync(selected.Numecen);
        }
    }
}
