namespace JaltaNix.UI.BusinessLogic.Filtering
{
    /// <summary>
    /// Una opcion de un campo de eleccion: un codigo y su etiqueta en pantalla.
    /// </summary>
    public class FilterOption
    {
        /// <summary>
        /// The code is the value sent in the criterion, and the label is only for display.
        /// DescribeValue looks options up by code, so codes should be unique within a field.
        /// </summary>
        public FilterOption(string code, string label)
        {
            Code = code;
            Label = label;
        }

        public string Code { get; }
        public string Label { get; }

        /// <summary>
        /// Lets list controls show the label without a display template.
        /// </summary>
        public override string ToString() => Label;
    }
}
