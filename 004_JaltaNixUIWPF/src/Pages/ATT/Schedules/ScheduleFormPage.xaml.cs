/*
 * Code-behind for the schedule edit form. The constructor stores the permission URI, attaches the
 * shared form helper, hands the schedule to the view model and opens it as a new or existing
 * record. When the page loads, the stored URI is checked. Time text boxes have their typed input
 * filtered and are autocompleted when they lose focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.WPF.Pages.ATT.Schedules
{
    public partial class ScheduleFormPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Path of the schedule list page; callers that lack a frame source pass it as the form's
        /// permission URI.
        /// </summary>
        public const string Route = "Pages/ATT/Schedules/ScheduleViewPage.xaml";
        /// <summary>
        /// Tab size that callers use when they open this form.
        /// </summary>
        public const int WindowHeight = 700;
        public const int WindowWidth = 820;

        private readonly string uri;

        private ScheduleFormPageViewModel ViewModel => (ScheduleFormPageViewModel)DataContext;

        public ScheduleFormPage(EmpHorarioViewModel horario, bool isNew, string uri)
        {
            InitializeComponent();
            this.uri = uri;

            StandardFormPage.Attach<EmpHorario, EmpHorarioViewModel>(this, customRibbon, ViewModel, msgbar, "Horario");
            // Set before Open, so OpenAsync works on the schedule that was passed in.
            ViewModel.EmpHorario = horario;

            Open(isNew);
        }

        private async void Open(bool isNew) => await ViewModel.OpenAsync(isNew);

        private async void Page_Loaded(object sender, RoutedEventArgs e) => await customRibbon.ValidPermision(uri);

        /// <summary>
        /// Both handlers cast the sender to TextBox, so they must be wired only to TextBox
        /// controls.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e) => TextBoxHelper.TimeValidation((TextBox)sender, e);

        private void TextBox_LostFocus(object sender, RoutedEventArgs e) => TextBoxHelper.TimeAutocomplete((TextBox)sender);
    }
}
