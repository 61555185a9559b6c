using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsPages
{
    /// <summary>
    /// Logica di interazione per ListWidgetView.xaml
    /// </summary>
    public partial class ListWidgetView : UserControl
    {
        public ListWidgetView()
        {
            // Loads the declared XAML layout; any code touching named elements belongs after this
            // call.
            InitializeComponent();
        }
    }
}
