/*
 * Dashboard widget model, sized three by two, that counts hours records per incident type for one
 * month. LoadChart awaits LoadHoursData, which fetches the records off the calling thread and
 * flattens each record's incident list. It then builds one item per enum value and appends a
 * series labelled with the current month to the observable SeriesByIncident collection. Each
 * LoadChart call adds another series, and nothing here clears the collection.
 */
using JaltaNix.Data.Data;
using JaltaNix.SharedKernel.MessageService;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel
{
    public partial class EmployeeInsidenceViewModel : WidgetBase
    {
        private string _widgetTitle;
        private object selectedItem;

        [ObservableProperty] public ObservableCollection<UI.BusinessLogic.ViewModels.Pages.DashBoard.SeriesData> seriesByIncident = new ObservableCollection<BusinessLogic.ViewModels.Pages.DashBoard.SeriesData>();
        public EmployeeInsidenceViewModel()
            : base(WidgetSize.ThreeByTwo, WidgetType.EmpleadoIncidencias)
        {
        }


        public sealed override string WidgetTitle
        {
            get => _widgetTitle;
            set => SetProperty(ref _widgetTitle, value);
        }

        /// <summary>
        /// The setter ignores the assigned value and resets the selection to null, raising a change
        /// notification so a bound selection is cleared.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                selectedItem = null;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public async Task LoadChart()
        {
            _ = new JaltanixContext();
            await LoadHoursData();
        }


        async Task<ObservableCollection<BusinessLogic.ViewModels.Pages.DashBoard.SeriesData>> LoadHoursData()
        {
            // The period starts at the month range of today minus one year plus four months, i.e.
            // eight months back, and ends at the end of that month. Example: on 15 March 2025
            // the start month is July 2024.
            var lastYear = DateTime.Now;
            lastYear = lastYear.AddYears(-1);
            (DateTime start, DateTime end) = BusinessLogic.ViewModels.LoadDataForDashBoard.GetMonthRangeByDate(lastYear.AddMonths(4));

            // Task.Run moves the call off the calling thread, including any synchronous work it
            // does before its first await.
            var hoursData = await Task.Run(async () => await BusinessLogic.ViewModels.LoadDataForDashBoard.GetHoursData(start, end));

            var incidencias =
                Enum.GetValues(typeof(BusinessLogic.ViewModels.LoadDataForDashBoard.TipoIncidencia))
                    .OfType<BusinessLogic.ViewModels.LoadDataForDashBoard.TipoIncidencia>()
                    .ToList();

            // Pairs every record with each of its incidents, so a record listing two incidents
            // counts once under each, and a record with none counts nowhere.
            var dataByIncidencias = hoursData
                .SelectMany(x => x.EnumIncidencias, (x, i) => new { x, incidencia = i })
                .GroupBy(x => x.incidencia);


            // One item per enum value in declaration order; Number is the group size, or 0 when no
            // record had that incident, e.g. three matching records give 3.
            var list = new ObservableCollection<BusinessLogic.ViewModels.Pages.DashBoard.SeriesItems>(incidencias.Select(item =>
                new BusinessLogic.ViewModels.Pages.DashBoard.SeriesItems
                {
                    Category = BusinessLogic.ViewModels.LoadDataForDashBoard.GetDescription(item),
                    Number = (float)(dataByIncidencias.FirstOrDefault(x => x.Key == item)?.Count() ?? 0)
                }));

            // The label is the current month's name in the current culture with its first
            // character upper-cased, e.g. "march" becomes "March".
            SeriesByIncident.Add(
                new BusinessLogic.ViewModels.Pages.DashBoard.SeriesData
                {
                    DisplayName = DateTime.Now.ToString("MMMM") is { } month
                        ? $"{month.ToUpper().FirstOrDefault()}{month.Substring(1)}"
                        : string.Empty,
                    Items = list
                });
            // Returns the same instance held by the property; LoadChart ignores the result.
            return SeriesByIncident;
        }
    }
}
