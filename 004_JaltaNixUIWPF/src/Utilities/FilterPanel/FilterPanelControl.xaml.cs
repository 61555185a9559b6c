/*
 * User control holding a filter popup, a toggle and a chips list. Three dependency properties hide
 * the toggle, hide the chips, and choose the element the popup anchors to. Fields that need a
 * picker open a modal dialog. The popup is closed first, the dialog's result is written back into
 * the bound field, and the popup is reopened afterwards, even if the dialog throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JaltaNix.UI.BusinessLogic.Filtering.Fields;
using JaltaNix.UI.WPF.Windows.RRHH;

namespace JaltaNix.UI.WPF.Utilities.FilterPanel
{
    public partial class FilterPanelControl : UserControl
    {
        public FilterPanelControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The change callback maps true to Visible and false to Collapsed, so a hidden toggle
        /// takes no layout space. It runs only when the value changes from its default of true.
        /// </summary>
        public static readonly DependencyProperty ShowToggleProperty = DependencyProperty.Register(nameof(ShowToggle), typeof(bool), typeof(FilterPanelControl), new PropertyMetadata(true, (d, e) => ((FilterPanelControl)d).filterToggle.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));
        public bool ShowToggle { get => (bool)GetValue(ShowToggleProperty); set => SetValue(ShowToggleProperty, value); }

        // Controla la visibilidad de los chips. Poner false para embeberlos
        // en otra fila (pill) y que queden alineados con sus botones.
        public static readonly DependencyProperty ShowChipsProperty = DependencyProperty.Register(nameof(ShowChips), typeof(bool), typeof(FilterPanelControl), new PropertyMetadata(true, (d, e) => ((FilterPanelControl)d).chipsList.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));
        public bool ShowChips { get => (bool)GetValue(ShowChipsProperty); set => SetValue(ShowChipsProperty, value); }

        /// <summary>
        /// Setting null anchors the popup back on the toggle.
        /// </summary>
        public static readonly DependencyProperty PopupTargetProperty = DependencyProperty.Register(nameof(PopupTarget), typeof(UIElement), typeof(FilterPanelControl), new PropertyMetadata(null, (d, e) => { var fp = (FilterPanelControl)d; fp.filterPopup.PlacementTarget = (UIElement)e.NewValue ?? fp.filterToggle; }));
        public UIElement PopupTarget { get => (UIElement)GetValue(PopupTargetProperty); set => SetValue(PopupTargetProperty, value); }

        private void PickItems_Click(object sender, RoutedEventArgs e)
        {
            // Only buttons whose DataContext is a MultiChoiceFilterField proceed; any other sender
            // is ignored.
            if ((sender as FrameworkElement)?.DataContext is not MultiChoiceFilterField field) return;
            filterPopup.IsOpen = false;
            try
            {
                var dlg = new GenericCheckGridWindow(field.Items, field.Label, field.ShowPhotos) { Owner = Window.GetWindow(this) };
                // Only an accepted dialog refreshes the field's selection; cancelling leaves it as
                // it was.
                if (dlg.ShowDialog() == true) field.RefreshSelection();
            }
            finally { ReopenPopup(); }
        }

        private void filterToggle_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void PickEmployee_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is not EmployeeFilterField field) return;
            filterPopup.IsOpen = false;
            try
            {
                var dlg = new EmployeeConsultationWindow { Owner = Window.GetWindow(this) };
                // A cancelled dialog, or no selected employee, leaves the field unchanged.
                // Otherwise the code and the trimmed name are copied into it.
                if (dlg.ShowDialog() == true && dlg.SelectedEmployee != null)
                {
                    field.EmpCod = dlg.SelectedEmployee.EmpCod;
                    field.EmpNom = dlg.SelectedEmployee.EmpNom.Trim();
                }
            }
            finally { ReopenPopup(); }
        }

        /// <summary>
        /// Reopening is queued at ContextIdle instead of done at once, so it runs only after
        /// pending higher-priority dispatcher work.
        /// </summary>
        private void ReopenPopup() => Dispatcher.BeginInvoke(new Action(() => filterPopup.IsOpen = true), System.Windows.Threading.DispatcherPriority.ContextIdle);
    }
}
