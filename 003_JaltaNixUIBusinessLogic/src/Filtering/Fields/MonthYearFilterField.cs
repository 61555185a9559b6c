/*
 * Holds an optional month date for an equality-only rule. Setting Value or the operator re-raises
 * the base class's derived texts. Reset restores DefaultValue, and Clear empties the field.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields;

/// <summary>A billing month (MMYYYY) - normalized to the first day of that month.</summary>
public partial class MonthYearFilterField : FilterFieldViewModel
{
    [ObservableProperty]
    private DateTime? value;

    public MonthYearFilterField(string key, string label, bool pinned = false)
        : base(key, label, pinned)
    {
    }

    public DateTime? DefaultValue { get; set; }

    protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions() => FilterOperators.Options(FilterOperator.Equals);

    public override bool HasValue => Value != null;

    /// <summary>
    /// Only the month and year reach the text, so two dates in the same month read alike, whatever
    /// their day.
    /// </summary>
    protected override string DescribeValue() => HasValue ? Value!.Value.ToString("MM/yyyy") : "sin seleccionar";

    public override void Clear() => Value = null;

    public override void Reset() => Value = DefaultValue;

    /// <summary>
    /// With no value set, the criterion carries null.
    /// </summary>
    protected override object BuildValue() => Value!;

    partial void OnValueChanged(DateTime? value) => RaiseValueChanged();
}
