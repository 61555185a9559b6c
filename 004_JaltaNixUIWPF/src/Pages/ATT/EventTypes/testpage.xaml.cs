/*
 * Code-behind whose constructor only builds the page from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using LiveChartsCore.SkiaSharpView;

namespace JaltaNix.UI.WPF.Pages.ATT.EventTypes
{
    public partial class testPage : Page
    {
        public testPage()
        {
            InitializeComponent();
        }
    }
}
