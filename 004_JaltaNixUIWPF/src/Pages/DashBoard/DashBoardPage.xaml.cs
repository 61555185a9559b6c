/*
 * Builds the dashboard page and at once calls Load on the view model that the XAML sets as its
 * DataContext.
 */
using JaltaNix.UI.WPF.DashboardControl.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Pages.DashBoard
{
    /// <summary>
    /// Interaction logic for DashBoardPage.xaml
    /// </summary>
    public partial class DashBoardPage : Page
    {
        public DashBoardPage()
        {
            InitializeComponent();
            DashBoardPageViewModel viewModel = (DashBoardPageViewModel)DataContext;
            viewModel.Load();
        }
    }
}
