/*
 * Holds an optional date of which only the year is shown, for an equality-only rule. Changes to
 * Value refresh the base class's derived texts. Reset restores DefaultValue, and Clear empties the
 * field.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields;

/// <summary>A calendar year - normalized to January 1 of that year.</summary>
public partial class YearFilterField : FilterFieldViewModel
{
    [ObservableProperty]
    private DateTime? value;

    public YearFilterField(string key, string label, bool pinned = false)
        : base(key, label, pinned)
    {
    }

    public DateTime? DefaultValue { get; set; }

    protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions() => FilterOperators.Options(FilterOperator.Equals);

    public override bool HasValue => Value != null;

    /// <summary>
    /// Only the year is printed, so any two dates in the same year describe the same way.
    /// </summary>
    protected override string DescribeValue() => HasValue ? Value!.Value.Year.ToString() : "sin seleccionar";

    public override void Clear() => Value = null;

    public override void Reset() => Value = DefaultValue;

    /// <summary>
    /// The whole DateTime is sent, not just its year.
    /// </summary>
    protected override object BuildValue() => Value!;

    partial void OnValueChanged(DateTime? value) => RaiseValueChanged();
}
