/*
 * Builds attendance and overtime figures for a dashboard filter: KPIs compared against the
 * previous period with six-month trends, late counts per day and per employee, incomplete days,
 * overtime by department, and DataTable detail exports. Attendance figures come from
 * LoadDaysAsync, which runs AttendanceCalculator for the company and then narrows the result to
 * the filtered employees. Overtime figures come from LoadHoursAsync, which joins punch-clock rows
 * to the same filtered employee query. The KPI methods load one span covering the current period,
 * the previous period and the trend months, then slice it in memory. Each call opens its own
 * JaltanixContext, so no state is shared between calls.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.Services;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JaltaNix.UI.BusinessLogic.Dashboard.Queries
{
    public static class AttendanceDashboardQueries
    {
        /// <summary>
        /// Number of month buckets in each trend. The last bucket is the month that contains
        /// PeriodEnd.
        /// </summary>
        private const int TrendMonths = 6;

        public static async Task<PunctualityKpi> GetPunctualityKpiAsync(DashboardFilter filter,
            CancellationToken ct = default)
        {
            var previous = filter.GetPrevious();
            var months = TrendMonthStarts(filter);
            // Takes the earliest of the three start dates so that one load covers the current
            // period, the previous period and every trend month.
            var from = Min(Min(filter.PeriodStart, previous.PeriodStart), months[0]);

            var days = await LoadDaysAsync(filter, from, filter.PeriodEnd, ct);

            // Each month bucket runs from its first day to the day before the next month starts.
            // Months whose PunctualityRate is null are dropped by OfType, so the trend can have
            // fewer than six points.
            var trend = months
                .Select(m => Summarize(Between(days, m, m.AddMonths(1).AddDays(-1))).PunctualityRate)
                .OfType<decimal>()
                .ToList();

            return new PunctualityKpi(
                Summarize(Between(days, filter.PeriodStart, filter.PeriodEnd)),
                Summarize(Between(days, previous.PeriodStart, previous.PeriodEnd)),
                trend);
        }

        public static async Task<IReadOnlyList<LateDay>> GetLateByDayAsync(DashboardFilter filter,
            CancellationToken ct = default)
        {
            var days = await LoadDaysAsync(filter, filter.PeriodStart, filter.PeriodEnd, ct);
            var byDate = days.Where(IsEvaluated).ToLookup(d => d.Date);

            // Emits one entry for every calendar day in the period, including days with no
            // records, because a lookup returns an empty group for a missing key. A 30-day period
            // gives 30 entries. If PeriodEnd is before PeriodStart, the count is negative and
            // Enumerable.Range throws.
            return Enumerable.Range(0, filter.PeriodEnd.DayNumber - filter.PeriodStart.DayNumber + 1)
                .Select(filter.PeriodStart.AddDays)
                .Select(date => new LateDay(date,
                    byDate[date].Count(d => d.IsLate),
                    byDate[date].Count()))
                .ToList();
        }

        public static async Task<IReadOnlyList<LateEmployeeInfo>> GetLateEmployeesAsync(DashboardFilter filter,
            CancellationToken ct = default)
        {
            var days = await LoadDaysAsync(filter, filter.PeriodStart, filter.PeriodEnd, ct);

            // Only complete, non-holiday days count. Employees are grouped by trimmed code, the
            // name is taken from the group's first day, and the list is ranked by late days, with
            // late minutes breaking ties.
            return days.Where(IsEvaluated)
                .GroupBy(d => d.EmpCod.Trim())
                .Select(g => new LateEmployeeInfo(g.Key, g.First().EmpNom?.Trim(),
                    g.Count(d => d.IsLate), g.Sum(d => d.LateMinutes), g.Count()))
                .OrderByDescending(e => e.LateDays)
                .ThenByDescending(e => e.LateMinutes)
                .ToList();
        }

        public static async Task<(IReadOnlyList<AttendanceDay> Incomplete, int Evaluated)>
            GetIncompleteDaysAsync(DashboardFilter filter, CancellationToken ct = default)
        {
            var days = await LoadDaysAsync(filter, filter.PeriodStart, filter.PeriodEnd, ct);
            // The second tuple value is the count of every loaded day, including incomplete and
            // holiday days, not only the evaluated ones.
            var incomplete = days.Where(d => !d.IsComplete)
                .OrderByDescending(d => d.Date).ThenBy(d => d.EmpNom).ToList();
            return (incomplete, days.Count);
        }

        public static async Task<OvertimeKpi> GetOvertimeKpiAsync(DashboardFilter filter,
            CancellationToken ct = default)
        {
            var previous = filter.GetPrevious();
            var months = TrendMonthStarts(filter);
            var from = Min(Min(filter.PeriodStart, previous.PeriodStart), months[0]);

            using var db = new JaltanixContext();
            var rows = await LoadHoursAsync(db, filter, from, filter.PeriodEnd, ct);
            // Slices the single wide load into the current and previous periods, using inclusive
            // bounds on both ends.
            var current = rows.Where(r => r.Date >= filter.PeriodStart && r.Date <= filter.PeriodEnd).ToList();
            var before = rows.Where(r => r.Date >= previous.PeriodStart && r.Date <= previous.PeriodEnd).ToList();

            // Trend months with no rows at all are skipped rather than reported as zero hours.
            var trend = months.Select(m => rows.Where(r => r.Date >= m && r.Date < m.AddMonths(1)).ToList())
                .Where(month => month.Count > 0)
                .Select(month => ToHours(month.Sum(r => r.ExtraMinutes)))
                .ToList();

            // Null means the previous period had no rows, which is kept apart from a period whose
            // overtime summed to zero.
            decimal? previousExtra = before.Count == 0 ? null : ToHours(before.Sum(r => r.ExtraMinutes));

            // Codes are already trimmed in LoadHoursAsync, so Distinct counts each employee with
            // positive overtime once.
            return new OvertimeKpi(ToHours(current.Sum(r => r.ExtraMinutes)),
                previousExtra,
                current.Where(r => r.ExtraMinutes > 0).Select(r => r.EmpCod).Distinct().Count(),
                current.Count > 0, trend);
        }

        public static async Task<IReadOnlyList<CategoryAmount>> GetOvertimeByDepartmentAsync(
            DashboardFilter filter, CancellationToken ct = default)
        {
            using var db = new JaltanixContext();
            var rows = await LoadHoursAsync(db, filter, filter.PeriodStart, filter.PeriodEnd, ct);
            var departments = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

            // Rows are grouped by the label NameOrCode returns, so codes that map to the same
            // label merge. Groups totalling zero hours after rounding are dropped.
            return rows.GroupBy(r => EmployeeDashboardQueries.NameOrCode(departments, r.DepCodigo))
                .Select(g => new CategoryAmount(g.Key, ToHours(g.Sum(r => r.ExtraMinutes))))
                .Where(c => c.Amount > 0).OrderByDescending(c => c.Amount).ToList();
        }

        public static async Task<System.Data.DataTable> GetAttendanceDetailAsync(DashboardFilter filter,
            bool onlyLate, CancellationToken ct = default)
        {
            var days = await LoadDaysAsync(filter, filter.PeriodStart, filter.PeriodEnd, ct);
            // This keeps every day flagged late, without the complete and non-holiday check that
            // the KPIs apply.
            if (onlyLate)
                days = days.Where(d => d.IsLate).ToList();

            return await ToDetailTableAsync(filter, onlyLate ? "Tardanzas" : "Asistencia", days, ct);
        }

        public static async Task<System.Data.DataTable> GetIncompleteDetailAsync(DashboardFilter filter,
            CancellationToken ct = default)
        {
            // Reuses the incomplete list, already sorted; ToDetailTableAsync sorts it again by
            // date and name.
            var (incomplete, _) = await GetIncompleteDaysAsync(filter, ct);
            return await ToDetailTableAsync(filter, "Ponches incompletos", incomplete, ct);
        }

        public static async Task<System.Data.DataTable> GetOvertimeDetailAsync(DashboardFilter filter,
            CancellationToken ct = default)
        {
            using var db = new JaltanixContext();
            var rows = await LoadHoursAsync(db, filter, filter.PeriodStart, filter.PeriodEnd, ct);
            var departments = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);

            var table = new System.Data.DataTable("Horas extra");
            table.Columns.Add("Código", typeof(string));
            table.Columns.Add("Nombre", typeof(string));
            table.Columns.Add("Departamento", typeof(string));
            table.Columns.Add("Horas normales", typeof(decimal));
            table.Columns.Add("Horas extra", typeof(decimal));
            table.Columns.Add("Horas nocturnas", typeof(decimal));
            table.Columns.Add("Horas festivas", typeof(decimal));
            table.Columns.Add("Horas dobles", typeof(decimal));

            // LoadHoursAsync has already trimmed EmpCod. Employees are ordered by total overtime,
            // highest first, and the name and department come from the group's first row.
            foreach (var g in rows.GroupBy(r => r.EmpCod).OrderByDescending(g => g.Sum(r => r.ExtraMinutes)))
            {
                var first = g.First();
                table.Rows.Add(g.Key, first.EmpNom, EmployeeDashboardQueries.NameOrCode(departments, first.DepCodigo),
                    ToHours(g.Sum(r => r.NormalMinutes)), ToHours(g.Sum(r => r.ExtraMinutes)),
                    ToHours(g.Sum(r => r.NightMinutes)), ToHours(g.Sum(r => r.HolidayMinutes)),
                    ToHours(g.Sum(r => r.DoubleMinutes)));
            }

            return table;
        }

        private static async Task<System.Data.DataTable> ToDetailTableAsync(DashboardFilter filter, string name,
            IEnumerable<AttendanceDay> days, CancellationToken ct)
        {
            using var db = new JaltanixContext();
            var departments = await EmployeeDashboardQueries.GetDepartmentNamesAsync(db, filter.CiaCodigo, ct);
            // Departments are resolved through a code-to-department map, looked up by each day's
            // trimmed employee code.
            var employeeDepartments = await EmployeeDepartmentsAsync(db, filter, ct);

            var table = new System.Data.DataTable(name);
            table.Columns.Add("Código", typeof(string));
            table.Columns.Add("Nombre", typeof(string));
            table.Columns.Add("Departamento", typeof(string));
            table.Columns.Add("Fecha", typeof(DateTime));
            table.Columns.Add("Día", typeof(string));
            table.Columns.Add("Horario", typeof(string));
            table.Columns.Add("Ponches", typeof(string));
            table.Columns.Add("Horas esperadas", typeof(decimal));
            table.Columns.Add("Horas trabajadas", typeof(decimal));
            table.Columns.Add("Minutos de tardanza", typeof(int));
            table.Columns.Add("Incidencias", typeof(string));

            foreach (var d in days
                .OrderBy(d => d.Date).ThenBy(d => d.EmpNom))
            {
                var empCod = d.EmpCod?.Trim();
                // A null code is looked up as the empty string, so the department cell comes from
                // NameOrCode with no department code. The date is written as a DateTime at
                // midnight to match the column type.
                table.Rows.Add(empCod, d.EmpNom?.Trim(),
                    EmployeeDashboardQueries.NameOrCode(departments, employeeDepartments.GetValueOrDefault(empCod ?? string.Empty)),
                    d.Date.ToDateTime(TimeOnly.MinValue), d.DayName, d.ScheduleName?.Trim(),
                    string.Join(" · ", d.Ranges),
                    d.IsComplete ? (object)Math.Round((decimal)d.Expected.TotalHours, 2) : DBNull.Value,
                    d.IsComplete ? (object)Math.Round((decimal)d.Worked.TotalHours, 2) : DBNull.Value,
                    d.LateMinutes, string.Join(", ", d.Incidents));
            }

            return table;
        }

        /// <summary>
        /// DistinctBy keeps the first record for each trimmed code before ToDictionary runs, so
        /// codes that differ only in padding do not throw a duplicate-key exception.
        /// </summary>
        private static async Task<Dictionary<string, string>> EmployeeDepartmentsAsync(JaltanixContext db,
            DashboardFilter filter, CancellationToken ct) =>
            (await EmployeeDashboardQueries.Employees(db, filter)
                .Select(e => new { e.EmpCod, e.DepCodigo }).ToListAsync(ct))
            .DistinctBy(e => e.EmpCod.Trim())
            .ToDictionary(e => e.EmpCod.Trim(), e => e.DepCodigo);

        private static async Task<List<AttendanceDay>> LoadDaysAsync(DashboardFilter filter, DateOnly from,
            DateOnly to, CancellationToken ct)
        {
            using var db = new JaltanixContext();
            // The calculator runs for the whole company. The employee filter is applied afterwards
            // in memory.
            var days = await AttendanceCalculator.CalculateAsync(db, filter.CiaCodigo, from, to, null, ct);

            // The set stays null when neither department nor center is filtered, and null means
            // every employee is kept.
            HashSet<string> allowed = null;
            if (!string.IsNullOrWhiteSpace(filter.DepCodigo) || !string.IsNullOrWhiteSpace(filter.Numcen))
            {
                var codes = await EmployeeDashboardQueries.Employees(db, filter).Select(e => e.EmpCod).ToListAsync(ct);
                allowed = codes.Select(c => c.Trim()).ToHashSet();
            }

            // Keeps only days between from and to inclusive, and compares trimmed codes on both
            // sides.
            return days.Where(d => d.Date >= from && d.Date <= to
                && (allowed == null || allowed.Contains(d.EmpCod.Trim()))).ToList();
        }

        /// <summary>
        /// Holds one punch row per date and employee. Its values are summed per group and passed
        /// through ToHours.
        /// </summary>
        private sealed record HoursRow(DateOnly Date, string EmpCod, string EmpNom, string DepCodigo,
            decimal NormalMinutes, decimal ExtraMinutes, decimal NightMinutes, decimal HolidayMinutes,
            decimal DoubleMinutes);

        private static async Task<List<HoursRow>> LoadHoursAsync(JaltanixContext db, DashboardFilter filter,
            DateOnly from, DateOnly to, CancellationToken ct)
        {
            var start = from.ToDateTime(TimeOnly.MinValue);
            // The end bound is midnight after the last day and is used exclusively, so punches at
            // any time on that last day are included.
            var end = to.AddDays(1).ToDateTime(TimeOnly.MinValue);

            // The inner join keeps only punches whose company and employee code match an employee
            // from the filtered query.
            var rows = await db.NomPonchesRelojs.AsNoTracking()
                .Join(EmployeeDashboardQueries.Employees(db, filter),
                    p => new { p.CiaCodigo, p.EmpCod },
                    e => new { e.CiaCodigo, e.EmpCod },
                    (p, e) => new { p, e })
                .Where(x => x.p.CiaCodigo == filter.CiaCodigo
                    && x.p.FechaPonche >= start && x.p.FechaPonche < end)
                .Select(x => new
                {
                    x.p.FechaPonche, x.e.EmpCod, x.e.EmpNom, x.e.DepCodigo,
                    Normal = x.p.CantHorasNormales ?? 0, Extra = x.p.CantHorasExtras ?? 0,
                    x.p.CantHorasNocturnas, Holiday = x.p.CantHorasFestivas ?? 0m,
                    x.p.CantHorasDobles
                })
                .ToListAsync(ct);

            // Trimming happens after materialization, in memory.
            return rows.Select(r => new HoursRow(
                DateOnly.FromDateTime(r.FechaPonche), r.EmpCod.Trim(), r.EmpNom?.Trim(), r.DepCodigo,
                r.Normal, r.Extra, r.CantHorasNocturnas, r.Holiday, r.CantHorasDobles)).ToList();
        }

        /// <summary>
        /// A day counts toward punctuality only when it is complete and is not a holiday.
        /// </summary>
        private static bool IsEvaluated(AttendanceDay day) => day.IsComplete && !day.IsHoliday;

        /// <summary>
        /// Late days and late minutes are counted over evaluated days only. The incomplete count
        /// and the distinct employee count cover every day passed in.
        /// </summary>
        private static AttendanceSummary Summarize(IEnumerable<AttendanceDay> days)
        {
            var all = days.ToList();
            var evaluated = all.Where(IsEvaluated).ToList();
            return new AttendanceSummary(evaluated.Count, evaluated.Count(d => d.IsLate),
                evaluated.Sum(d => d.LateMinutes), all.Count(d => !d.IsComplete),
                all.Select(d => d.EmpCod.Trim()).Distinct().Count());
        }

        private static IEnumerable<AttendanceDay> Between(IEnumerable<AttendanceDay> days, DateOnly from,
            DateOnly to) => days.Where(d => d.Date >= from && d.Date <= to);

        /// <summary>
        /// Returns the first day of each of the six months ending with the month of PeriodEnd. For
        /// a PeriodEnd in June, the offsets -5 through 0 give January through June.
        /// </summary>
        private static List<DateOnly> TrendMonthStarts(DashboardFilter filter)
        {
            var last = new DateOnly(filter.PeriodEnd.Year, filter.PeriodEnd.Month, 1);
            return Enumerable.Range(0, TrendMonths).Select(i => last.AddMonths(i + 1 - TrendMonths)).ToList();
        }

        private static DateOnly Min(DateOnly a, DateOnly b) => a < b ? a : b;

        /// <summary>
        /// Divides by 60 and rounds to one decimal, so 90 gives 1.5 and 100 gives 1.7.
        /// </summary>
        private static decimal ToHours(decimal minutes) => Math.Round(minutes / 60m, 1);
    }
}
