using System.Windows.Controls;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsPages
{
    /// <summary>
    /// Logica di interazione per CartesianWidgetView.xaml
    /// </summary>
    public partial class CartesianWidgetView : UserControl
    {
        public CartesianWidgetView()
        {
            // InitializeComponent loads the XAML layout; named elements stay null until it has
            // run.
            InitializeComponent();
        }
    }
}
