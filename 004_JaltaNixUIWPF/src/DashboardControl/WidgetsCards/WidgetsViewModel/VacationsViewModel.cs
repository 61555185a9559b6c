/*
 * Lists vacation requests for the filter. The headline counts those with status 'P', shown as "Por
 * aprobar"; every other status is labelled "Aprobada". Each row shows the employee, the date range
 * with its day count, the status and, for pending requests only, how many days since the request
 * was made.
 */
using JaltaNix.UI.BusinessLogic.Dashboard;
using JaltaNix.UI.BusinessLogic.Dashboard.Queries;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using System.Data;
using System.Globalization;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    /// <summary>Solicitudes de vacaciones del período: primero las que están esperando que alguien las apruebe.</summary>
    public sealed class VacationsViewModel : ListWidgetViewModel
    {
        private static readonly CultureInfo Spanish = CultureInfo.GetCultureInfo("es-DO");

        // A partir de aquí una solicitud sin respuesta ya es una demora a revisar, no una pendiente normal.
        private const int WaitingWarningDays = 7;

        public VacationsViewModel() : base(WidgetType.Vacaciones, "VACACIONES", "#06B6D4") { }

        public override ModuleLink Module => ModuleLink.VacationAuthorization;

        protected override async Task<bool> LoadCoreAsync(DashboardFilter filter, CancellationToken ct)
        {
            var requests = await RunQueryAsync(() => HrDashboardQueries.GetVacationRequestsAsync(filter, ct), ct);
            // Read once so every row measures its waiting time against the same day.
            var today = DateOnly.FromDateTime(DateTime.Today);

            Headline = requests.Count(r => r.Status == 'P').ToString(CultureInfo.InvariantCulture);
            HeadlineCaption = "por aprobar";

            Rows = requests
                .Select(r =>
                {
                    var pending = r.Status == 'P';
                    // Whole days between the request date and today: a request made 10 days ago
                    // gives 10; a request dated in the future gives a negative number.
                    var waiting = today.DayNumber - r.RequestedOn.DayNumber;
                    // When Days is not positive, the count falls back to the inclusive calendar
                    // span: Start on the 3rd and End on the 7th gives 7 − 3 + 1 = 5, with weekends
                    // included.
                    var days = r.Days > 0 ? r.Days : r.End.DayNumber - r.Start.DayNumber + 1;

                    // Only pending rows are flagged, starting at exactly WaitingWarningDays: a
                    // request made 7 days ago is flagged, one made 6 days ago is not.
                    return new ListRow(
                        r.EmpNom,
                        $"{r.Start.ToString("dd MMM", Spanish)} – {r.End.ToString("dd MMM yyyy", Spanish)} · {days.ToString("0.#", CultureInfo.InvariantCulture)} {(days == 1 ? "día" : "días")}",
                        pending ? "Por aprobar" : "Aprobada",
                        pending ? $"hace {waiting} días" : null,
                        pending && waiting >= WaitingWarningDays);
                })
                .ToList();

            // Returns false only when the query returned no requests, whatever their status.
            return requests.Count > 0;
        }

        public override Task<DataTable> GetDetailAsync(DashboardFilter filter, CancellationToken ct)
            => HrDashboardQueries.GetVacationDetailAsync(filter, ct);
    }
}
