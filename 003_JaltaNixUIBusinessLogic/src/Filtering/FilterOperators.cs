/*
 * Maps each FilterOperator to its Spanish label and builds the operator lists that the fields
 * offer. Options returns the operators in the order they are passed, so Options(Between, After)
 * yields "entre" and then "despues de". LabelOf looks up a single label.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// Etiquetas de los operadores, en el tono del panel original.
    /// </summary>
    public static class FilterOperators
    {
        /// <summary>
        /// LabelOf and Options both index this dictionary directly, so an operator with no entry
        /// here throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<FilterOperator, string> Labels = new()
        {
            [FilterOperator.Equals] = "es igual a",
            [FilterOperator.NotEquals] = "no es igual a",
            [FilterOperator.Contains] = "contiene",
            [FilterOperator.StartsWith] = "empieza con",
            [FilterOperator.GreaterOrEqual] = "mayor o igual",
            [FilterOperator.LessOrEqual] = "menor o igual",
            [FilterOperator.Between] = "entre",
            [FilterOperator.Before] = "antes de",
            [FilterOperator.After] = "despues de",
            [FilterOperator.In] = "es uno de",
            [FilterOperator.NotIn] = "no es ninguno de",
            [FilterOperator.IsTrue] = "es"
        };

        public static string LabelOf(FilterOperator op) => Labels[op];

        /// <summary>
        /// Arma las opciones del desplegable, en el orden pedido.
        /// </summary>
        public static IReadOnlyList<FilterOperatorOption> Options(params FilterOperator[] operators) =>
            operators.Select(op => new FilterOperatorOption(op, Labels[op])).ToList();
    }
}
