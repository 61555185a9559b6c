/*
 * A two-by-one dashboard widget that finds the employee with the largest summed tardiness over one
 * month and publishes that employee's code, name, record count and formatted total. LoadChart
 * awaits LoadHoursData, which fetches punch records on a thread-pool task, groups them by EmpCod
 * and keeps the group with the highest tick sum. The result lands in MostTardinessEmp, the
 * observable property the toolkit generates from the field below, so bound views refresh when it
 * changes.
 */
using JaltaNix.Data.Data;
using JaltaNix.UI.BusinessLogic.ViewModels;
using JaltaNix.UI.BusinessLogic.ViewModels.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.ATT;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.UI.WPF.DashboardControl.ViewModel;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    public partial class EmployeeTardinessViewModel : WidgetBase
    {
        public EmployeeTardinessViewModel() : base(WidgetSize.TwoByOne, WidgetType.EmpleadoTardanza)
        {

        }

        private string _widgetTitle;
        public override sealed string WidgetTitle
        {
            get { return _widgetTitle; }
            set { SetProperty(ref _widgetTitle, value); }
        }

        [ObservableProperty]
        private DashBoardPageViewModel.AttendanceEmployeeInfo mostTardinessEmp;

        public async Task LoadChart()
        {

            JaltanixContext dbContext = new JaltanixContext();
            MostTardinessEmp = await LoadHoursData();

        }

        private async Task<DashBoardPageViewModel.AttendanceEmployeeInfo> LoadHoursData()
        {
            // The range starts at the month of a date eight months back (minus one year plus four
            // months), and the end passed below is the end of that same month.
            var (start, end) = LoadDataForDashBoard.GetMonthRangeByDate(DateTime.Now.AddYears(-1).AddMonths(4));
            // Task.Run starts the fetch on the thread pool, so its synchronous part does not run
            // on the caller's thread.
            List<NomPonchViewModel> hoursData = await Task.Run(async () => await LoadDataForDashBoard.GetHoursData(start, end));
            var dataByEmp = hoursData.GroupBy(x => x.EmpCod);
            // Groups with sums of 3,000 and 5,000 ticks yield the second; on a tie MaxBy keeps the
            // first, and with no records it returns null, which makes data null below.
            var tardinestEmp = dataByEmp.MaxBy(x => x.Sum(a => a.TardinessTimeByDay.Ticks));

            var data = tardinestEmp != null ? new DashBoardPageViewModel.AttendanceEmployeeInfo()
            {
                EmpCod = tardinestEmp.Key,
                EmpNom = tardinestEmp.FirstOrDefault()?.NomEmpleado?.EmpNom?.Trim(),
                Count = tardinestEmp.Count(),
                Time = LoadDataForDashBoard.FormatHours(new TimeSpan(tardinestEmp.Sum(x => x.TardinessTimeByDay.Ticks)))
            } : null;

            MostTardinessEmp = data;
            return data;
        }
    }
}
