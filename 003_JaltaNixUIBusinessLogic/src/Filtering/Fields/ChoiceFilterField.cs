/*
 * Holds a single-choice dropdown filter whose value is the selected option code, offered only with
 * the Equals operator. The base FilterFieldViewModel works through HasValue, DescribeValue,
 * BuildValue, Clear and Reset. Any change to SelectedCode or Options calls RaiseValueChanged.
 */
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields
{
    /// <summary>
    /// Un desplegable con una sola opcion elegible: compara la columna contra ese valor.
    /// </summary>
    public partial class ChoiceFilterField : FilterFieldViewModel
    {
        private string defaultCode;

        [ObservableProperty]
        private IReadOnlyList<FilterOption> options;

        [ObservableProperty]
        private string selectedCode;

        public ChoiceFilterField(string key, string label, IEnumerable<FilterOption> options,
            bool pinned = false)
            : base(key, label, pinned)
        {
            // The options are copied into a list and assigned to the backing field directly, so
            // building the field does not run OnOptionsChanged.
            this.options = options.ToList();
        }

        /// <summary>
        /// Opcion del desplegable al iniciar y al reiniciar.
        /// </summary>
        public string DefaultCode
        {
            get => defaultCode;
            set
            {
                defaultCode = value;
                // Setting the default also selects it right away. The field therefore starts on
                // that option, and OnSelectedCodeChanged raises a value change.
                SelectedCode = value;
            }
        }

        protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions() =>
            FilterOperators.Options(FilterOperator.Equals);

        public override bool HasValue => !string.IsNullOrEmpty(SelectedCode);

        /// <summary>
        /// A code with no matching option, such as "X" when no option has Code "X", shows "sin
        /// seleccionar", the same as null.
        /// </summary>
        protected override string DescribeValue() =>
            Options.FirstOrDefault(o => o.Code == SelectedCode)?.Label ?? "sin seleccionar";

        public override void Clear() => SelectedCode = null;

        /// <summary>
        /// Vuelve el desplegable a su opcion original.
        /// </summary>
        public override void Reset() => SelectedCode = DefaultCode;

        protected override object BuildValue() => SelectedCode;

        partial void OnOptionsChanged(IReadOnlyList<FilterOption> value) => RaiseValueChanged();

        partial void OnSelectedCodeChanged(string value) => RaiseValueChanged();
    }
}
