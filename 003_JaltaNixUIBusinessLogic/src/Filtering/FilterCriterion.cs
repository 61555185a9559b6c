using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// Un criterio de filtrado tipado, listo para acoplarse a un WhereClause.
    /// </summary>
    public class FilterCriterion
    {
        public FilterCriterion(string key, string label, FilterOperator op, object value,
            IReadOnlyList<string> codes, string valueText, string detailText, string description)
        {
            Key = key;
            Label = label;
            Operator = op;
            Value = value;
            // A null list becomes an empty list, so readers of Codes never need a null check. The
            // other arguments are stored as given, nulls included.
            Codes = codes ?? new List<string>();
            ValueText = valueText;
            DetailText = detailText;
            Description = description;
        }

        /// <summary>
        /// Key, Label and Operator come from the field that built this criterion. Value's runtime
        /// type depends on the field kind: a bool, a code string or a DateRangeValue.
        /// </summary>
        public string Key { get; }
        public string Label { get; }
        public FilterOperator Operator { get; }
        public object Value { get; }
        public IReadOnlyList<string> Codes { get; }

        /// <summary>
        /// Literal de SQL para mostrar el filtro tal como se envia: "'OP'".
        /// </summary>
        public string ValueText { get; }

        /// <summary>
        /// Detalle humano de la seleccion, p. ej.: "1: Confeccion".
        /// </summary>
        public string DetailText { get; }

        public string Description { get; }
    }
}
