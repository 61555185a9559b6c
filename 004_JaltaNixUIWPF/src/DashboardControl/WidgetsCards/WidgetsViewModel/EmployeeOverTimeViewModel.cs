/*
 * Dashboard widget model, sized two by one, that finds the employee with the highest overtime
 * total for one month. LoadChart awaits LoadHoursData, which fetches hours records off the calling
 * thread and groups them by employee code. It keeps employees with some positive overtime, picks
 * the largest sum and exposes that employee as MostTotalOvertimeWorkedEmp, or null when nobody
 * qualifies.
 */
using JaltaNix.Data.Data;
using JaltaNix.SharedKernel.MessageService;
using JaltaNix.UI.BusinessLogic.ViewModels.Pages.DashBoard;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static JaltaNix.UI.BusinessLogic.ViewModels.LoadDataForDashBoard;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public partial class EmployeeOverTimeViewModel : WidgetBase
{
    private string _widgetTitle;
    [ObservableProperty] private DashBoardPageViewModel.AttendanceEmployeeInfo mostTotalOvertimeWorkedEmp;
    public EmployeeOverTimeViewModel()
        : base(WidgetSize.TwoByOne, WidgetType.EmpleadoTiempoExtras)
    {
    }


    public sealed override string WidgetTitle
    {
        get => _widgetTitle;
        set => SetProperty(ref _widgetTitle, value);
    }

    public async Task LoadChart()
    {
        _ = new JaltanixContext();
        MostTotalOvertimeWorkedEmp = await LoadHoursData();
    }

    async Task<DashBoardPageViewModel.AttendanceEmployeeInfo> LoadHoursData()
    {
        // Same period as the incidence widget: the single month eight months before today.
        var lastYear = DateTime.Now;
        lastYear = lastYear.AddYears(-1);
        (DateTime start, DateTime end) = GetMonthRangeByDate(lastYear.AddMonths(4));

        var hoursData = await Task.Run(async () => await GetHoursData(start, end));

        var dataByEmp = hoursData
            .GroupBy(x => x.EmpCod);

        // MaxBy over an empty filtered sequence yields null, which the next step turns into a null
        // result.
        var totalOverTimeGroupedEmp = dataByEmp
            .Where(x => x.Any(a => a.CantHorasExtras > 0))
            .MaxBy(x => x.Sum(a => a.CantHorasExtras));


        // Count covers all of the employee's records, including ones without overtime; the
        // overtime sum is read as minutes, e.g. 90 + 30 gives a two-hour TimeSpan for FormatHours.
        var item = totalOverTimeGroupedEmp is not null
            ? new DashBoardPageViewModel.AttendanceEmployeeInfo
            {
                EmpCod = totalOverTimeGroupedEmp.Key,
                EmpNom = totalOverTimeGroupedEmp.FirstOrDefault()?.NomEmpleado?.EmpNom?.Trim(),
                Count = totalOverTimeGroupedEmp.Count(),
                Time = FormatHours(TimeSpan.FromMinutes((double)totalOverTimeGroupedEmp.Sum(x => x.CantHorasExtras)))
            }
            : null;
        MostTotalOvertimeWorkedEmp = item;

        return item;
    }
}
