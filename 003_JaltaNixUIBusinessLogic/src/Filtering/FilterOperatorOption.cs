namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// Una opcion de la lista "desplegable hacia arriba" de operadores.
    /// </summary>
    public class FilterOperatorOption
    {
        /// <summary>
        /// Pairs an operator with its display label. The label comes from FilterOperators, so both
        /// stay in step.
        /// </summary>
        public FilterOperatorOption(FilterOperator op, string label)
        {
            Operator = op;
            Label = label;
        }

        public FilterOperator Operator { get; }
        public string Label { get; }

        /// <summary>
        /// Overridden so a list control that shows items with ToString displays the label and not
        /// the type name.
        /// </summary>
        public override string ToString() => Label;
    }
}
