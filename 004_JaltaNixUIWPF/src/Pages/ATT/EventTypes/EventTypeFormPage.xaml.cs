/*
 * Code-behind whose constructor only builds the event type form from its XAML markup; it holds no
 * other logic.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

namespace JaltaNix.UI.WPF.Pages.ATT.EventTypes
{
    public partial class EventTypeFormPage
    {
        public EventTypeFormPage()
        {
            InitializeComponent();
        }

        #region Methods-Events
        #endregion
    }
}
