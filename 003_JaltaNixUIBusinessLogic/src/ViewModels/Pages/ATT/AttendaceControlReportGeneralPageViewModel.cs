using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.Services;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.SIS;
using JaltaNix.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.ATT;

/// <summary>
/// General ViewModel for the attendance control report page.
/// Provides properties and methods to load and filter the attendance grid data.
/// </summary>
public partial class AttendaceControlReportGeneralPageViewModel : ObservableObject
{
    /// <summary>
    /// List of auditoriums.
    /// </summary>
    [ObservableProperty]
    private List<AuditoriumViewModel> auditoriumList;

    /// <summary>
    /// Code of the current company.
    /// </summary>
    [ObservableProperty]
    private string codigoCompany = SharedData.CiaCodigo.Trim();

    /// <summary>
    /// List of attendance controls.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ListPonche))]
    private List<NomPonchViewModel> attendanceControl;
    /// <summary>
    /// Selected attendance control.
    /// </summary>
    [ObservableProperty]
    private NomPonchViewModel selectedControl;

    /// <summary>
    /// property of whether progress bar should be displayed or not
    /// </summary>
    [ObservableProperty]
    private bool showProgressBar = false;

    /// <summary>
    /// Whether only incomplete days should be shown.
    /// </summary>
    [ObservableProperty]
    private bool onlyIncomplete = false;
    /// <summary>
    /// Whether a date range is used.
    /// </summary>
    [ObservableProperty]
    private bool rango = false;

    /// <summary>
    /// Start date for filtering attendance controls.
    /// </summary>
    [ObservableProperty]
    private DateTime startDate;

    /// <summary>
    /// End date for filtering attendance controls.
    /// </summary>
    [ObservableProperty]
    private DateTime endDate;

    /// <summary>
    /// Employee code for filtering attendance controls.
    /// </summary>
    [ObservableProperty]
    private string empCod;

    /// <summary>
    /// Employee name for filtering attendance controls.
    /// </summary>
    [ObservableProperty]
    private string empNom;

    /// <summary>
    /// Employee schedules.
    /// </summary>
    private List<EmpHorario> ListEmpHorarios;

    /// <summary>
    /// Filtered list of attendance controls based on the text search.
    /// Falls back to the full list when nothing matches.
    /// </summary>
    public List<NomPonchViewModel> ListPonche
    {
        // An empty search matches every row, because Contains with an empty string is always true.
        get
        {
            var filtered = AttendanceControl?.Where(x =>
               x.EmpCod.Trim().ToLower().Contains(TextSearch.Trim().ToLower()) ||
               x.EmpNom.ToString().Trim().ToLower().Contains(TextSearch.Trim().ToLower()) ||
               x.PonFecha.ToString("dd-MM-yyyy").Trim().ToLower().Contains(TextSearch.Trim().ToLower()))?.ToList();
            // When nothing matches, the full list is returned instead of an empty one, and null is
            // returned when no data has been loaded.
            return filtered?.Count > 0 ? filtered : AttendanceControl;
        }
    }

    /// <summary>
    /// Progress percentage of the current operation.
    /// </summary>
    [ObservableProperty]
    private double progressPercentage;

    /// <summary>
    /// Text search for filtering attendance controls.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ListPonche))]
    private string textSearch = string.Empty;

    /// <summary>
    /// Event handler for sending notifications.
    /// </summary>
    public event EventHandler<EventArgs> Notification;

    public AttendaceControlReportGeneralPageViewModel()
    {
    }
    public AttendaceControlReportGeneralPageViewModel(string ciaCodigo)
    {
        // Field initializers run before this body, so CodigoCompany holds the code from before
        // this assignment, not ciaCodigo.
        SharedData.CiaCodigo = ciaCodigo;
    }

    private void LoadSchedule()
    {
        using var dbContext = new JaltanixContext();
        // Loads every schedule row into memory with no company filter.
        ListEmpHorarios = [.. dbContext.EmpHorarios];
    }

    /// <summary>
    /// Asynchronously loads attendance control data for the selected period and employee.
    /// </summary>
    /// <remarks>This method performs the following steps:  
    /// <list type="number">  
    /// <item>Calculates the attendance days of the period from the database.</item>  
    /// <item>Optionally keeps only the incomplete days.</item>  
    /// <item>Builds the grid rows with expected, registered and balance times.</item>  
    /// </list>  
    /// This operation is expected to run on a separate thread to avoid blocking the main application
    /// thread.  </remarks>
    [RelayCommand]
    public async Task LoadData()
    {
        this.ShowProgressBar = true;
        // GetData runs on a thread pool thread, so the progress bar is hidden only after the whole
        // load has finished.
        await Task.Run(GetData);
        this.ShowProgressBar = false;
    }

    private async Task GetData()
    {
        // Empties the current list in place before a new list replaces it.
        AttendanceControl?.Clear();

        using var dbContext = new JaltanixContext();
        // Both dates are cut to their date part, so any time of day on StartDate and EndDate is
        // ignored.
        var days = await AttendanceCalculator.CalculateAsync(
            dbContext,
            SharedData.CiaCodigo,
            DateOnly.FromDateTime(StartDate.Date),
            DateOnly.FromDateTime(EndDate.Date),
            EmpCod);

        // Keeps every day when OnlyIncomplete is false, and only incomplete days when it is true.
        // Assigning the property also raises a change notification for ListPonche.
        AttendanceControl = days
            .Where(d => !d.IsComplete || !OnlyIncomplete)
            .Select(d => new NomPonchViewModel
            {
                CiaCodigo = SharedData.CiaCodigo,
                EmpCod = d.EmpCod,
                EmpNom = d.EmpNom,
                PonFecha = d.Date,
                Esperadas = d.IsComplete ? FormatTiempo(d.Expected) : string.Empty,
                Registradas = d.IsComplete ? FormatTiempo(d.Worked) : string.Empty,
                Balance = d.IsComplete ? FormatBalance(d.Balance) : string.Empty,
                EmpHorario = new EmpHorarioViewModel { NomHorario = d.ScheduleName },
                DiaSemana = d.DayName,
                Incidencias = [.. d.Incidents],
                RangosHoras = string.Join("\n", d.Ranges)
            })
            .ToList();
    }

    /// <summary>
    /// Hours are truncated and never rolled into days, so 7h30m gives "7h 30m", 8h gives "8h" and
    /// 26h gives "26h".
    /// </summary>
    private static string FormatTiempo(TimeSpan tiempo) =>
        tiempo.Minutes == 0 ? $"{(int)tiempo.TotalHours}h" : $"{(int)tiempo.TotalHours}h {tiempo.Minutes}m";

    /// <summary>
    /// Spans shorter than one hour either way are shown in minutes only, for example -45 minutes
    /// gives "-45m". Whole hours are shown in hours only, for example 2h gives "2h". Anything else
    /// is split, for example 90 minutes gives "1h 30m".
    /// </summary>
    private static string FormatBalance(TimeSpan balance) =>
        balance.TotalHours < 1 && balance.TotalHours > -1 ? $"{balance.TotalMinutes}m" :
        balance.TotalMinutes < 1 && balance.TotalMinutes > -1 ? $"{balance.TotalHours}h" :
        $"{(int)balance.TotalHours}h {balance.Minutes}m";


    /// <summary>
    /// Returns Spanish day names, and the fallback case is reached only for a value outside the
    /// seven DayOfWeek members.
    /// </summary>
    public static string GetDayOfWeek(DateTime fecha)
    {
        return fecha.DayOfWeek switch
        {
            DayOfWeek.Monday => "Lunes",
            DayOfWeek.Tuesday => "Martes",
            DayOfWeek.Wednesday => "Miércoles",
            DayOfWeek.Thursday => "Jueves",
            DayOfWeek.Friday => "Viernes",
            DayOfWeek.Saturday => "Sábado",
            DayOfWeek.Sunday => "Domingo",
            _ => string.Empty
        };
    }
}
