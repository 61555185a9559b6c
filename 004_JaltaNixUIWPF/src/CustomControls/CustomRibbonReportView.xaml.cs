/*
 * Shows each divider rectangle in GroupsPanel only where it separates two visible groups,
 * recomputing on load and whenever a StackPanel group changes visibility.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;

namespace JaltaNix.UI.WPF.CustomControls
{
    /// <summary>
    /// Lógica de interacción para CustomRibbonReportView.xaml
    /// </summary>
    public partial class CustomRibbonReportView : UserControl
    {
        public CustomRibbonReportView()
        {
            InitializeComponent();

            // Al iniciar
            this.Loaded += (s, e) => UpdateDividers();

            // Cuando algún grupo cambie de visibilidad
            foreach (var panel in GroupsPanel.Children.OfType<StackPanel>())
                panel.IsVisibleChanged += (s, e) => UpdateDividers();
        }
        private void UpdateDividers()
        {
            Rectangle? lastDivider = null;
            bool hasVisibleGroup = false;

            foreach (UIElement child in GroupsPanel.Children)
            {
                if (child is Rectangle rect)
                {
                    rect.Visibility = Visibility.Collapsed;

                    // Only the first rectangle after a visible group becomes the pending divider,
                    // and it is shown once another visible group follows; for A visible, rect1, B
                    // collapsed, rect2, C visible, only rect1 shows and any trailing rectangle
                    // stays collapsed.
                    if (hasVisibleGroup && lastDivider == null)
                        lastDivider = rect;
                }
                else if (child.Visibility == Visibility.Visible)
                {
                    if (lastDivider != null)
                        lastDivider.Visibility = Visibility.Visible;

                    lastDivider = null;
                    hasVisibleGroup = true;
                }
            }
        }
    }
}
