/*
 * Gives an inclusive date-range check and an age breakdown. The breakdown counts whole months by
 * stepping from the start date, then takes the leftover days. It returns years, months and days in
 * a list holding at most one element, and the list is empty when the inputs are rejected.
 */
using System.Collections.Generic;

namespace JaltaNix.Utilities
{
    public class DateFunctions
    {
        public class completeDateDetail
        {
            public int day { get; set; }
            public int month { get; set; }
            public int year { get; set; }
        }
        /// <summary>
        /// Both ends are inclusive; a reversed range yields false rather than being swapped.
        /// </summary>
        public static bool Between(DateOnly startDate, DateOnly endDate, DateOnly dateToCheck)
        {
            if (startDate > endDate) return false;
            return dateToCheck >= startDate && dateToCheck <= endDate;
        }
        static public List<completeDateDetail> calculateAge(DateTime StartDate, DateTime Today)
        {
            List<completeDateDetail> lstDetailAge = new List<completeDateDetail>();
            // Unset, future or below-floor dates return an empty list instead of throwing, so
            // callers must check Count.
            if (StartDate == DateTime.MinValue) return lstDetailAge;
            if (StartDate > Today) return lstDetailAge;
            if (StartDate < DateTime.Parse("1753-01-01") || Today < DateTime.Parse("1753-01-01"))
                return lstDetailAge;

            var totalMeses = 0;
            var Y = 0;  //Cantidad de Años
            var M = 0;  //Cantidad de Meses
            var d = 0;  //Cantidad de Dias

            var dueDate = StartDate;

            while (dueDate < Today)
            {
                // Always offsets from StartDate rather than from dueDate, so month-end clamping
                // doesn't accumulate: a start on the 31st lands on the 30th only in short months
                // and returns to the 31st afterwards.
                dueDate = StartDate.AddMonths(totalMeses + 1);
                if (dueDate <= Today)
                {
                    totalMeses++;
                }
                else if (dueDate > Today)
                {
                    dueDate = StartDate.AddMonths(totalMeses);
                    break;
                }
                //En el caso de que la diferencia de fechas no este correctamente capturada
                if (totalMeses > 11999)
                {
                    // Past 11999 whole months (about a thousand years) the breakdown is abandoned
                    // and the empty list is returned.
                    return lstDetailAge;
                }
            }

            //Calculo de años
            Y = totalMeses / 12;

            //Calculo de meses
            M = totalMeses - (Y * 12);

            //Calculo de dias
            if (dueDate < Today)
            {
                // The leftover days after the last whole month are truncated, so 14 whole months
                // plus 5 days gives year 1, month 2, day 5.
                d = (int)(Today - dueDate).TotalDays;
            }

            var dateAge = new completeDateDetail()
            {
                day = d,
                month = M,
                year = Y
            };
            lstDetailAge.Add(dateAge);
            return lstDetailAge;
        }
    }
}
