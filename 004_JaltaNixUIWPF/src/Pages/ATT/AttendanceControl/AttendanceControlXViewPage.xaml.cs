/*
 * Code-behind for the punch list page. Attach connects the grid, ribbon and message bar to the
 * list view model and passes OpenForm as the callback that opens a record. On load, the permission
 * check's source replaces pageUri, and that value is handed to every form opened afterwards.
 * Context actions open the employee's record, or a map tab for punches that carry a location.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Rrhh;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;
using JaltaNix.UI.WPF.Utilities;

namespace JaltaNix.UI.WPF.Pages.ATT.AttendanceControl;

public partial class AttendaceControlXViewPage : Page
{
    private AttendanceControlXViewPageViewModel ViewModel => (AttendanceControlXViewPageViewModel)DataContext;

    private string pageUri = "Pages/ATT/AttendanceControl/AttendanceControlXViewPage.xaml";

    public AttendaceControlXViewPage()
    {
        InitializeComponent();

        StandardListPage.Attach<PunchRow, PoncheViewModel>(this, customRibbon, ViewModel, FilterDataGrid, msgbar, OpenForm);
    }

    #region Events -------------------------------------------------------

    /// <summary>
    /// Falls back to the default path when the check returns null or has no source.
    /// </summary>
    private async void Page_Loaded(object sender, RoutedEventArgs e) =>
        pageUri = (await customRibbon.ValidPermision(this))?.Source?.OriginalString
            ?? "Pages/ATT/AttendanceControl/AttendanceControlXViewPage.xaml";

    /// <summary>
    /// Abre el formulario del ponche con la URI desde la que se entró.
    /// </summary>
    private void OpenForm(PoncheViewModel ponche, bool isNew)
    {
        var header = isNew
            ? "Nuevo ponche"
            : $"Ponche {ponche.EmpNom} ({ponche.Fecha:dd/MM/yyyy} {ponche.Hora})";

        // Uses pageUri as it stands at the moment of the call; a form opened before Page_Loaded
        // completes receives the default path.
        RecordActions.OpenTab(this, header, new AttendaceControlXFormPage(ponche, isNew, pageUri), 
            AttendaceControlXFormPage.WindowHeight, AttendaceControlXFormPage.WindowWidth);
    }

    private void EmployeeCode_Click(object sender, MouseButtonEventArgs e)
    {
        // Acts only when the clicked element's data context is a punch row.
        if (sender is FrameworkElement { DataContext: PoncheViewModel ponche })
            EmployeeActions.OpenEmployee(this, ponche.EmpCod);
    }

    #endregion

    #region Commands -----------------------------------------------------

    private async void MenuItem_MapClick(object sender, RoutedEventArgs e)
    {
        if (ViewModel.SelectedItem is not { } ponche)
            return;

        // Punches without a location show a warning in the message bar, and no map tab is opened.
        if (!ponche.TieneUbicacion)
        {
            msgbar.Clear();
            msgbar.SetWarningAlert("Este ponche no tiene ubicación: se registró en un reloj o a mano.", 5);
            return;
        }

        // Copies the selected row into the clock punch model the map page expects. Its location
        // data is fetched by employee, date and the stored time HoraGuardada, not the displayed
        // Hora.
        var punch = new BusinessLogic.ViewModels.Models.Clock.NomPonchexViewModel
        {
            CiaCodigo = ponche.CiaCodigo,
            EmpCod = ponche.EmpCod,
            EmpNom = ponche.EmpNom,
            Fecha = ponche.Fecha,
            Hora = ponche.Hora,
            IdHorario = ponche.IdHorario,

            Ip = ponche.Ip,
            NombreEquipo = ponche.NombreEquipo,

            JsonDataEmploye = await PunchCatalog.LocationDataAsync(ponche.EmpCod, ponche.Fecha, ponche.HoraGuardada),

            NomEmpleado = new NomEmpleadoViewModel
            {
                CiaCodigo = ponche.CiaCodigo,
                EmpCod = ponche.EmpCod,
                EmpNom = ponche.EmpNom,
                EmpCargo = ponche.Cargo
            }
        };

        RecordActions.OpenTab(this, "Mapa", new MapViewPage(punch, ponche.Fecha), 480, 755);
    }

    #endregion
}
