using System.Windows.Controls;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsPages
{
    /// <summary>
    /// Logica di interazione per PieWidgetView.xaml
    /// </summary>
    public partial class PieWidgetView : UserControl
    {
        public PieWidgetView()
        {
            // Builds the pie view from its XAML; named elements are unavailable before this.
            InitializeComponent();
        }
    }
}
