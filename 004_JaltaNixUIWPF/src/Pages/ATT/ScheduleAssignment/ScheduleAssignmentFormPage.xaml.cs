/*
 * Schedule-assignment form page that binds employee schedule assignments to its view model through
 * the shared form helper and starts loading data from the constructor. On load it finds the
 * hosting Frame to get the URI used for the permission check, and it hides the ribbon's delete
 * button once that check has finished. The options list loads again each time its dropdown opens.
 * A link opens a blank schedule form in a new tab.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Pages.ATT.Schedules;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.WPF.Pages.ATT.ScheduleAssignment
{
    public partial class ScheduleAssignmentFormPage : System.Windows.Controls.Page
    {
        private const string FallbackUri = "Pages/ATT/ScheduleAssignment/ScheduleAssignmentFormPage.xaml";

        /// <summary>
        /// Casts DataContext on every access, so the XAML must already have set it to this view
        /// model type; any other type makes the cast throw.
        /// </summary>
        private ScheduleAssignmentFormPageViewModel ViewModel => (ScheduleAssignmentFormPageViewModel)DataContext;

        public ScheduleAssignmentFormPage()
        {
            InitializeComponent();

            StandardFormPage.Attach<NomEmpleadoEmpHorario, EmployeeAssignmentRowViewModel>(this, customRibbon, ViewModel, msgbar, "Asignación de horarios");
            Open();
        }

        /// <summary>
        /// Because this is async void, the constructor returns before OpenAsync finishes, and the
        /// constructor cannot catch exceptions that OpenAsync throws.
        /// </summary>
        private async void Open() => await ViewModel.OpenAsync(true);

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The permission check falls back to this page's own XAML path when no Frame is found
            // or the Frame has no CurrentSource.
            await customRibbon.ValidPermision(FindFrame()?.CurrentSource?.OriginalString ?? FallbackUri);
            // Runs only after the awaited permission check completes.
            customRibbon.btnDelete.Visibility = Visibility.Collapsed;
        }

        private Frame FindFrame()
        {
            // Climbs the visual tree and uses the logical parent where there is no visual parent;
            // returns the first Frame found, or null at the root.
            DependencyObject current = this;
            while (current != null && current is not Frame)
                current = VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current);
            return current as Frame;
        }

        private async void Opciones_DropDownOpened(object sender, EventArgs e) => await ViewModel.LoadOpcionesAsync();

        /// <summary>
        /// Opens the form as new, with ScheduleFormPage.Route as its permission URI, in a 700 by
        /// 820 tab.
        /// </summary>
        private void ScheduleLink_Click(object sender, RoutedEventArgs e) => RecordActions.OpenTab(this, "Nuevo horario", new ScheduleFormPage(new EmpHorarioViewModel(), true, ScheduleFormPage.Route), ScheduleFormPage.WindowHeight, ScheduleFormPage.WindowWidth);
    }
}
