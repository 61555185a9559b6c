/*
 * Code-behind for an employee card user control; the constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Utilities.CustomCards
{
    /// <summary>
    /// Interaction logic for CustomCardEmployee.xaml
    /// </summary>
    public partial class CustomCardEmployee : UserControl
    {
        public CustomCardEmployee()
        {
            InitializeComponent();
        }
    }
}
