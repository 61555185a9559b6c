/*
 * Builds a calendar of MothView days for one employee over a half-open date range. Four queries
 * load the employee's vacation requests, medical licenses, absences and permissions that overlap
 * the range, and a fifth loads the holidays inside it. Each day then looks up the first record in
 * memory that covers it. The finished list replaces ListMothViews in one assignment.
 */
using JaltaNix.Data.Data;
using JaltaNix.Utilities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages;

/// <summary>
/// A day of the employee calendar with the id of what falls on it (0 for none).
/// </summary>
public class MothView
{
    public DateOnly Date { get; set; }
    /// <summary>
    /// The day number as text, with no padding, so the fifth of a month gives "5".
    /// </summary>
    public string DayOfMonth { get; set; } = string.Empty;
    /// <summary>
    /// Each Id field holds the key of the first record in list order that covers the day, or 0;
    /// when two records overlap a day, only one of them shows.
    /// </summary>
    public int IdVacation { get; set; }
    public int IdMedicalLicense { get; set; }
    public int IdAbsence { get; set; }
    public int HolidayId { get; set; }
    public int IdPermission { get; set; }
}

/// <summary>
/// The days from start (included) to end (excluded) with the employee's vacation requests not
/// declined, medical licenses, absences and permissions, and the holidays.
/// </summary>
public class MonthViewPageViewModel
{
    public List<MothView> ListMothViews { get; private set; } = [];

    public void LoadData(DateTime startDate, DateTime endDate, string code)
    {
        // One context serves all five queries, and each query is materialised with ToList, so the
        // day loop runs against memory only.
        using var db = new JaltanixContext();
        // last is the final day that is included. With start on day 1 and end on day 8, the days
        // are 1 through 7 and last is day 7.
        DateOnly start = DateOnly.FromDateTime(startDate), end = DateOnly.FromDateTime(endDate), last = end.AddDays(-1);
        string cia = SharedData.CiaCodigo;
        // This is an overlap test: a request counts when it starts on or before last and ends on
        // or after start, so a request that spans either edge is kept. Requests in state 'D' are
        // left out.
        var vacations = db.NomSolicitudVacaciones.Where(x => x.CiaCodigo == cia && x.EmpCod == code && x.SolEstado != 'D' && x.FechaInicial <= last && x.FechaFinal >= start).ToList();
        var licenses = db.NomLicenciasMedicas.Where(x => x.CiaCodigo == cia && x.EmpCod == code && x.LicFechaInicial <= last && x.LicFechaFinal >= start).ToList();
        var absences = db.NomEmpAusencias.Where(x => x.CiaCodigo == cia && x.EmpCod == code && x.AusFecha <= last && x.AusFechaf >= start).ToList();
        var permissions = db.NomEmppermisos.Where(x => x.CiaCodigo == cia && x.EmpCod == code && x.PermFechai <= last && x.PermFechaf >= start).ToList();
        // Holidays are matched by date alone, with no company or employee filter, and use the
        // half-open range directly.
        var holidays = db.DiasFestivos.Where(x => x.Fecha >= start && x.Fecha < end).ToList();
        var days = new List<MothView>();
        // FromDateTime drops the time of day. When end is not after start, the loop adds no day
        // and the list is empty.
        for (var d = start; d < end; d = d.AddDays(1))
        {
            days.Add(new MothView
            {
                Date = d,
                DayOfMonth = d.Day.ToString(),
                IdVacation = vacations.FirstOrDefault(x => x.FechaInicial <= d && x.FechaFinal >= d)?.SolVacaId ?? 0,
                IdMedicalLicense = licenses.FirstOrDefault(x => x.LicFechaInicial <= d && x.LicFechaFinal >= d)?.IdLicencia ?? 0,
                IdAbsence = absences.FirstOrDefault(x => x.AusFecha <= d && x.AusFechaf >= d)?.IdAusencia ?? 0,
                IdPermission = permissions.FirstOrDefault(x => x.PermFechai <= d && x.PermFechaf >= d)?.IdPermiso ?? 0,
                HolidayId = holidays.FirstOrDefault(x => x.Fecha == d)?.Id ?? 0
            });
        }
        // The list is replaced as a whole after it is built, not filled in place.
        ListMothViews = days;
    }
}
