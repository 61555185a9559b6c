/*
 * Filters by employee code with the Equals operator only, and keeps the employee name only for the
 * text shown to the user. Only EmpCod drives HasValue, BuildValue and value-change notifications.
 * Changing EmpNom alone raises no value change.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields
{
    /// <summary>
    /// Un campo de empleado: se carga con el legajo, asi se trae el nombre. Filtra por legajo.
    /// </summary>
    public partial class EmployeeFilterField : FilterFieldViewModel
    {
        [ObservableProperty]
        private string empCod;

        [ObservableProperty]
        private string empNom;

        public EmployeeFilterField(string key, string label, bool pinned = false)
            : base(key, label, pinned)
        {
        }

        protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions() =>
            FilterOperators.Options(FilterOperator.Equals);

        public override bool HasValue => !string.IsNullOrEmpty(EmpCod);

        /// <summary>
        /// When a code is set, this shows EmpNom even if EmpNom was never filled in.
        /// </summary>
        protected override string DescribeValue() => HasValue ? EmpNom : "sin seleccionar";

        public override void Clear()
        {
            EmpCod = null;
            EmpNom = null;
        }

        /// <summary>
        /// There is no default value here, so resetting empties both the code and the name.
        /// </summary>
        public override void Reset() => Clear();

        protected override object BuildValue() => EmpCod;

        partial void OnEmpCodChanged(string value) => RaiseValueChanged();
    }
}
