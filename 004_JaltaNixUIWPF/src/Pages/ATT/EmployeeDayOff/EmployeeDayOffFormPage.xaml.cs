/*
 * Code-behind of the weekly rest day form: StandardFormPage wires the ribbon and message bar to
 * the view model, which is opened as a new record at once.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.ATT.EmployeeDayOff
{
    /// <summary>
    /// Weekly rest day (menu "Descanso Semanal"): a form that opens as a new record.
    /// </summary>
    public partial class EmployeeDayOffFormPage : Page
    {
        private EmployeeDayOffFormPageViewModel ViewModel => (EmployeeDayOffFormPageViewModel)DataContext;

        public EmployeeDayOffFormPage()
        {
            InitializeComponent();
            StandardFormPage.Attach<EmpDiaLibre, EmpDiaLibreViewModel>(this, customRibbon, ViewModel, msgbar, "Descanso semanal");
            // Open is async void, so the constructor returns before OpenAsync finishes.
            Open();
        }

        private async void Open() => await ViewModel.OpenAsync(true);

        /// <summary>
        /// The permission check uses the page's fixed route.
        /// </summary>
        private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision("Pages/ATT/EmployeeDayOff/EmployeeDayOffFormPage.xaml");
    }
}
