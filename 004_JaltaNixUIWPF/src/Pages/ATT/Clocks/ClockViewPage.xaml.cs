using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.ATT.Clocks
{
    /// <summary>
    /// Time clocks list (menu "Reloj"); a clock has no fields to edit, so no form opens.
    /// </summary>
    public partial class ClockViewPage : Page
    {
        private ClockViewPageViewModel ViewModel => (ClockViewPageViewModel)DataContext;

        public ClockViewPage()
        {
            InitializeComponent();
            StandardListPage.Attach<Reloj, RelojViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, (_, _) => { });
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(this);
    }
}
