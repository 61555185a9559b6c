/*
 * Code-behind for a vertical employee card user control; the constructor only loads the XAML
 * layout.
 */
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Utilities.CustomCards
{
    /// <summary>
    /// Interaction logic for VerticalCardEmployee.xaml
    /// </summary>
    public partial class VerticalCardEmployee : UserControl
    {
        public VerticalCardEmployee()
        {
            InitializeComponent();
        }
    }
}
