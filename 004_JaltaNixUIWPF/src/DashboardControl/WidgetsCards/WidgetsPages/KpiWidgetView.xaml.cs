/*
 * Code-behind for a WPF user control whose only logic loads the visual tree declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using MaterialDesignThemes.Wpf;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsPages
{
    /// <summary>
    /// Logica di interazione per KpiWidgetView.xaml
    /// </summary>
    public partial class KpiWidgetView : UserControl
    {
        public KpiWidgetView()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }

    }
}
