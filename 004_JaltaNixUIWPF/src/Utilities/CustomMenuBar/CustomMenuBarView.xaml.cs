/*
 * Code-behind for a menu bar user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaltaNix.UI.WPF.Utilities.CustomMenuBar
{
    /// <summary>
    /// Interaction logic for CustomMenuBarView.xaml
    /// </summary>
    public partial class CustomMenuBarView : UserControl
    {
        public CustomMenuBarView()
        {
            InitializeComponent();
        }
    }
}
