/*
 * Holds optional free text for a rule that matches by contains, equals, starts-with or not-equals.
 * The first option, Contains, is preselected by the base constructor. Every change to the value
 * refreshes the derived texts.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields;

/// <summary>A free-text field, matched by the operator the reviewer picks.</summary>
public partial class TextFilterField : FilterFieldViewModel
{
    [ObservableProperty]
    private string? value;

    public TextFilterField(string key, string label, bool pinned = false)
        : base(key, label, pinned)
    {
    }

    public string? DefaultValue { get; set; }

    protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions()
        => FilterOperators.Options(
            FilterOperator.Contains,
            FilterOperator.Equals,
            FilterOperator.StartsWith,
            FilterOperator.NotEquals);

    /// <summary>
    /// Whitespace-only text counts as empty, so it neither marks the field active nor reaches the
    /// description.
    /// </summary>
    public override bool HasValue => !string.IsNullOrWhiteSpace(Value);

    protected override string DescribeValue() => HasValue ? $"\"{Value!.Trim()}\"" : "cualquiera";

    public override void Clear() => Value = null;

    public override void Reset() => Value = DefaultValue;

    /// <summary>
    /// Surrounding spaces are trimmed before sending. Whitespace-only input is sent as an empty
    /// string, and null stays null.
    /// </summary>
    protected override object BuildValue() => Value?.Trim()!;

    partial void OnValueChanged(string? value) => RaiseValueChanged();
}
