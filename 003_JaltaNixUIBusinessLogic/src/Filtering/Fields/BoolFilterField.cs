using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields
{
    /// <summary>
    /// Un checkbox "opcion si/no" que se muestra como "nombre es flag".
    /// </summary>
    public partial class BoolFilterField : FilterFieldViewModel
    {
        /// <summary>
        /// The default is kept apart from IsChecked so that Reset can return to it after the user
        /// changes the box.
        /// </summary>
        private bool defaultChecked;

        [ObservableProperty]
        private bool isChecked;

        public BoolFilterField(string key, string label, bool pinned = false)
            : base(key, label, pinned)
        {
        }

        /// <summary>
        /// Estado del checkbox al iniciar y al reiniciar: marcado o no.
        /// </summary>
        public bool DefaultChecked
        {
            get => defaultChecked;
            // Setting the default also applies it right away, so configuring the field sets its
            // starting state.
            set
            {
                defaultChecked = value;
                IsChecked = value;
            }
        }

        protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions() =>
            FilterOperators.Options(FilterOperator.IsTrue);

        /// <summary>
        /// An unchecked box counts as no filter. The criterion only ever carries true, and "No"
        /// appears only in descriptions.
        /// </summary>
        public override bool HasValue => IsChecked;

        protected override string DescribeValue() => IsChecked ? "Si" : "No";

        /// <summary>
        /// Clear always unchecks, while Reset restores DefaultChecked, which may be true.
        /// </summary>
        public override void Clear() => IsChecked = false;

        /// <summary>
        /// Reinicia el checkbox a su estado original.
        /// </summary>
        public override void Reset() => IsChecked = DefaultChecked;

        protected override object BuildValue() => IsChecked;

        partial void OnIsCheckedChanged(bool value) => RaiseValueChanged();
    }
}
