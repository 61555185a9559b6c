using System;

namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// El valor de un filtro de fechas con rango. Cada punta puede quedar en blanco.
    /// </summary>
    public class DateRangeValue
    {
        /// <summary>
        /// Either end, or both, can be null. Consumers must treat a null end as unbounded.
        /// </summary>
        public DateRangeValue(DateOnly? from, DateOnly? to)
        {
            From = from;
            To = to;
        }

        public DateOnly? From { get; }
        public DateOnly? To { get; }
    }

    /// <summary>
    /// El valor de un filtro de montos con rango. Cada punta puede quedar en blanco.
    /// </summary>
    public class NumberRangeValue
    {
        /// <summary>
        /// Same rule as DateRangeValue: a null end means that side of the range is open.
        /// </summary>
        public NumberRangeValue(decimal? from, decimal? to)
        {
            From = from;
            To = to;
        }

        public decimal? From { get; }
        public decimal? To { get; }
    }
}
