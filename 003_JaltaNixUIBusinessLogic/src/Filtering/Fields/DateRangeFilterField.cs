using JaltaNix.UI.BusinessLogic.Filtering;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields
{
    /// <summary>
    /// Un filtro de fechas con rango: uno o dos campos de entrada, segun el operador.
    /// </summary>
    public partial class DateRangeFilterField : FilterFieldViewModel
    {
        public DateRangeFilterField(string key, string label, bool pinned = false)
            : base(key, label, pinned)
        {
            // ESTADO DE LAS FECHAS:
            // Al cambiar entre "entre" y el resto, el panel muestra uno o dos campos.
            PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(SelectedOperator))
                    OnPropertyChanged(nameof(ShowEndDate));
            };
        }

        [ObservableProperty]
        private DateOnly? from;

        [ObservableProperty]
        private DateOnly? to;

        public DateOnly? DefaultFrom { get; set; }

        public DateOnly? DefaultTo { get; set; }

        /// <summary>
        /// True cuando el rango es "entre" y hay que mostrar el segundo campo.
        /// </summary>
        public bool ShowEndDate => SelectedOperator == FilterOperator.Between;

        protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions() =>
            FilterOperators.Options(FilterOperator.Between, FilterOperator.After,
                FilterOperator.Before, FilterOperator.Equals);

        /// <summary>
        /// With any operator other than "entre", only From counts. A leftover To alone is not a
        /// value, so the chip disappears.
        /// </summary>
        public override bool HasValue => From.HasValue || (ShowEndDate && To.HasValue);

        /// <summary>
        /// Example: "entre" with only From set to 5 March 2024 gives "05/03/2024 - ...". "despues
        /// de" with the same From gives "05/03/2024".
        /// </summary>
        protected override string DescribeValue()
        {
            if (!HasValue)
                return "cualquier fecha";

            // Reaching this point means From has a value, because HasValue without ShowEndDate
            // requires From.
            if (!ShowEndDate)
                return From?.ToString("dd/MM/yyyy");

            string desde = From?.ToString("dd/MM/yyyy") ?? "...";
            string hasta = To?.ToString("dd/MM/yyyy") ?? "...";
            return $"{desde} - {hasta}";
        }

        public override void Clear()
        {
            From = null;
            To = null;
        }

        /// <summary>
        /// Vuelve las fechas a su estado original.
        /// </summary>
        public override void Reset()
        {
            From = DefaultFrom;
            To = DefaultTo;
        }

        /// <summary>
        /// To is dropped unless the operator is "entre", so a hidden second date never reaches the
        /// query.
        /// </summary>
        protected override object BuildValue() =>
            new DateRangeValue(From, ShowEndDate ? To : null);

        /// <summary>
        /// Changing the operator itself raises no value change, so the chip state is not resynced
        /// when switching away from "entre".
        /// </summary>
        partial void OnFromChanged(DateOnly? value) => RaiseValueChanged();

        partial void OnToChanged(DateOnly? value) => RaiseValueChanged();
    }
}
