/*
 * Holds an optional number, or a pair of bounds for Between. The chosen operator decides whether
 * To counts at all. A handler on the field's own PropertyChanged re-announces ShowSecondValue
 * whenever the operator changes. HasValue, the description and the built NumberRangeValue all read
 * ShowSecondValue, so To is kept but ignored under single-value operators.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields;

/// <summary>
/// A number field - one value for the simple operators, two for "Between".
/// The second box is shown only when the reviewer picks the range operator.
/// </summary>
public partial class NumberFilterField : FilterFieldViewModel
{
    [ObservableProperty]
    private decimal? from;

    [ObservableProperty]
    private decimal? to;

    public NumberFilterField(string key, string label, bool pinned = false)
        : base(key, label, pinned)
    {
        PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(SelectedOperator))
                OnPropertyChanged(nameof(ShowSecondValue));
        };
    }

    public decimal? DefaultFrom { get; set; }

    public decimal? DefaultTo { get; set; }

    public bool ShowSecondValue => SelectedOperator == FilterOperator.Between;

    protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions()
        => FilterOperators.Options(
            FilterOperator.Equals,
            FilterOperator.GreaterOrEqual,
            FilterOperator.LessOrEqual,
            FilterOperator.Between,
            FilterOperator.NotEquals);

    /// <summary>
    /// Under Between, a field with only To set still counts as having a value.
    /// </summary>
    public override bool HasValue => From != null || (ShowSecondValue && To != null);

    /// <summary>
    /// Under Between an unset bound prints as nothing, as in "19 - " when To is missing.
    /// </summary>
    protected override string DescribeValue() => ShowSecondValue ? $"{From} - {To}" : From?.ToString() ?? "cualquiera";

    public override void Clear()
    {
        From = null;
        To = null;
    }

    public override void Reset()
    {
        From = DefaultFrom;
        To = DefaultTo;
    }

    /// <summary>
    /// Switching away from Between drops To from the criterion without erasing it, so switching
    /// back restores it.
    /// </summary>
    protected override object BuildValue() => new NumberRangeValue(From, ShowSecondValue ? To : null);

    partial void OnFromChanged(decimal? value) => RaiseValueChanged();

    partial void OnToChanged(decimal? value) => RaiseValueChanged();
}
