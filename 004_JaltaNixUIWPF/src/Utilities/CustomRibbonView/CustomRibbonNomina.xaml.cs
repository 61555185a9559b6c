/*
 * Code-behind for a ribbon user control; the constructor only loads the XAML layout and adds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;

namespace JaltaNix.UI.WPF.Utilities.CustomRibbonView
{
    /// <summary>
    /// Interaction logic for CustomRibbonNomina.xaml
    /// </summary>
    public partial class CustomRibbonNomina : UserControl
    {
        public CustomRibbonNomina()
        {
            InitializeComponent();
        }
    }
}
