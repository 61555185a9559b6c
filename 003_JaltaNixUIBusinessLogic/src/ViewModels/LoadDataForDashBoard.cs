/*
 * Static dashboard helpers that share no state: an incident enum whose Description attributes
 * carry Spanish display text, formatters that turn TimeSpan values into hour and minute strings,
 * Spanish weekday names, a holiday lookup and a month range builder. Only IsHolidays touches the
 * database.
 */
using JaltaNix.Data.Data;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel;
using System.Reflection;

namespace JaltaNix.UI.BusinessLogic.ViewModels
{
    public class LoadDataForDashBoard
    {
        public enum TipoIncidencia
        {
            [Description("Día festivo")]
            DiaFestivo = 1,

            [Description("Llego tarde")]
            LlegoTarde = 2,

            [Description("Se fue temprano")]
            SeFueTemprano = 3,

            [Description("Falta tiempo")]
            FaltaTiempo = 4,

            [Description("Sobra tiempo")]
            SobraTiempo = 5
        }

        /// <summary>
        /// Reflects on the enum field named by value.ToString(). For TipoIncidencia.LlegoTarde it
        /// returns "Llego tarde", and a member without a Description attribute returns its own
        /// name.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = (DescriptionAttribute?)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }

        /// <summary>
        /// Whole hours come from truncating TotalHours and seconds are dropped: 90 minutes gives
        /// "1h 30m" and two hours gives "2h".
        /// </summary>
        public static string FormatTiempo(TimeSpan tiempo) =>
            tiempo.Minutes == 0 ?
            string.Format("{0}h", (int)tiempo.TotalHours) :
            string.Format("{0}h {1}m", (int)tiempo.TotalHours, tiempo.Minutes);

        /// <summary>
        /// Spans under an hour in either direction print TotalMinutes, which keeps fractions: 45
        /// minutes gives "45m" and 30.5 minutes gives "30.5m". Longer spans print hours and
        /// minutes, so 60 minutes gives "1h 0m".
        /// </summary>
        public static string FormatHours(TimeSpan time) =>
            time.TotalHours < 1 && time.TotalHours > -1 ?
                string.Format("{0}m", time.TotalMinutes) :
            time.TotalMinutes < 1 && time.TotalMinutes > -1 ?
                string.Format("{0}h", time.TotalHours) :
                string.Format("{0}h {1}m", (int)time.TotalHours, time.Minutes);

        /// <summary>
        /// Follows the same rules as FormatHours; a balance of minus 90 minutes gives "-1h -30m"
        /// because both parts carry the sign.
        /// </summary>
        public static string FormatBalance(TimeSpan balance) =>
            balance.TotalHours < 1 && balance.TotalHours > -1 ?
            string.Format("{0}m", balance.TotalMinutes) :
            balance.TotalMinutes < 1 && balance.TotalMinutes > -1 ?
                string.Format("{0}h", balance.TotalHours) :
                string.Format("{0}h {1}m", (int)balance.TotalHours, balance.Minutes);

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
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Opens its own context on every call and checks whether any DiasFestivos row has exactly
        /// this Fecha.
        /// </summary>
        public static bool IsHolidays(DateOnly dateOnly)
        {
            return new JaltanixContext().DiasFestivos.Any(x => x.Fecha == dateOnly);
        }

        /// <summary>
        /// The end is the first day of the following month rather than the last day of this one,
        /// and AddMonths rolls December into January of the next year. DateTime.MinValue yields a
        /// zero-length range at the current time.
        /// </summary>
        public static (DateTime dateStart, DateTime dateEnd) GetMonthRangeByDate(DateTime date)
        {
            if (date == DateTime.MinValue)
                return new(DateTime.Now, DateTime.Now);

            var dateStart = new DateTime(date.Year, date.Month, 1);
            var dateEnd = new DateTime(date.Year, date.Month, 1).AddMonths(1);

            return new(dateStart, dateEnd);
        }
    }
}
