/*
 * Schedule list page. It attaches the shared list helper to the grid, with OpenForm as the
 * callback that opens a record. On load, the permission check returns the hosting Frame, and that
 * Frame's source URI is kept for forms opened afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;
using FilterDataGrid;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.WPF.Pages.ATT.Schedules
{
    public partial class ScheduleViewPage : System.Windows.Controls.Page
    {
        private ScheduleViewPageViewModel ViewModel => (ScheduleViewPageViewModel)DataContext;

        /// <summary>
        /// Starts as the form route, so a form opened before Page_Loaded has finished still
        /// receives a URI.
        /// </summary>
        private string pageUri = ScheduleFormPage.Route;

        public ScheduleViewPage()
        {
            InitializeComponent();

            StandardListPage.Attach<EmpHorario, EmpHorarioViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Frame frame = await customRibbon.ValidPermision(this);
            // Falls back to the form route when there is no Frame or the Frame has no Source.
            pageUri = frame?.Source?.OriginalString ?? ScheduleFormPage.Route;
        }

        private void OpenForm(EmpHorarioViewModel horario, bool isNew)
        {
            // A schedule named "A" gets the tab header "Horario A".
            string header = isNew ? "Nuevo horario" : $"Horario {horario.NomHorario}";
            RecordActions.OpenTab(this, header, new ScheduleFormPage(horario, isNew, pageUri), ScheduleFormPage.WindowHeight, ScheduleFormPage.WindowWidth);
        }
    }
}
