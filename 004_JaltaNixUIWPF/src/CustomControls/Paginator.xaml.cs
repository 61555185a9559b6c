/*
 * Hosts the paginator layout defined in its XAML, with no code-behind logic.
 */
using System.Windows.Controls;

namespace CustomControls
{
    public partial class Paginator : UserControl
    {
        public Paginator()
        {
            InitializeComponent();
        }
    }
}
