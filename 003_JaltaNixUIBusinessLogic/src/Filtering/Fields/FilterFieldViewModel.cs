using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields;

/// <summary>
/// Base for one field shown in the pane. Owns the shown/hidden switch and the
/// comparison operator, and describes itself in words, so a view
/// never has to look a label or an operator symbol up by hand.
/// </summary>
public abstract partial class FilterFieldViewModel : ObservableObject
{
    [ObservableProperty]
    private bool isVisible;

    [ObservableProperty]
    private FilterOperator selectedOperator;

    protected FilterFieldViewModel(string key, string label, bool pinned)
    {
        Key = key;
        Label = label;
        IsPinned = pinned;
        // The backing field is set directly so no change notification fires during construction.
        isVisible = pinned;
        // This calls an override before the derived constructor body runs, so overrides must not
        // depend on state set in that body.
        OperatorOptions = BuildOperatorOptions();
        // The first option becomes the starting operator, so the order returned by
        // BuildOperatorOptions decides the default; an empty list would throw here.
        selectedOperator = OperatorOptions.First().Operator;
    }

    public string Key { get; }

    public string Label { get; }

    /// <summary>Pinned fields are visible from the start.</summary>
    public bool IsPinned { get; }

    public IReadOnlyList<FilterOperatorOption> OperatorOptions { get; }

    /// <summary>A field with a single operator is stated in words, without one.</summary>
    public bool ShowOperator => OperatorOptions.Count > 1;

    protected abstract IReadOnlyList<FilterOperatorOption> BuildOperatorOptions();

    public abstract bool HasValue { get; }

    /// <summary>The value alone: "todos", "19 - 85" or "01/2024".</summary>
    protected abstract string DescribeValue();

    /// <summary>The criterion for the service - codes instead of the selected rows for multi-choice fields.</summary>
    public FilterCriterion BuildCriterion()
        => new(Key, Label, SelectedOperator, BuildValue(), BuildCodes(), DescribeValue(), DetailText, Description);

    /// <summary>The value a consumer receives - multi-choice fields report their codes instead, the rest their plain value.</summary>
    protected abstract object BuildValue();

    /// <summary>
    /// Null means the field has no code list; only multi-choice fields return one.
    /// </summary>
    protected virtual IReadOnlyList<string>? BuildCodes() => null;

    public abstract void Clear();

    public abstract void Reset();

    /// <summary>The value as it is described to the reviewer.</summary>
    public string ValueSummary => DescribeValue();

    /// <summary>How the rule reads - "Estado = Activo", or just the value when there is no operator to show.</summary>
    public string Description
        => ShowOperator
            ? $"{Label} {FilterOperators.LabelOf(SelectedOperator)} {DescribeValue()}"
            : $"{Label}: {DescribeValue()}";

    /// <summary>What the icon tooltip lists - multi-choice fields name every selected code instead of the dropdown's summary.</summary>
    public virtual string DetailText => DescribeValue();

    /// <summary>The card-stack tooltip, kept here with the rest of the semantics instead of being assembled in the view.</summary>
    public virtual string TooltipText => Description;

    /// <summary>
    /// Every property derived from the value is announced together; a new derived property shown in
    /// a view must be added here or it goes stale.
    /// </summary>
    protected void RaiseValueChanged()
    {
        OnPropertyChanged(nameof(HasValue));
        OnPropertyChanged(nameof(ValueSummary));
        OnPropertyChanged(nameof(Description));
        OnPropertyChanged(nameof(DetailText));
        OnPropertyChanged(nameof(TooltipText));
    }

    /// <summary>
    /// The operator appears in Description and TooltipText, so changing it refreshes the same set
    /// as a value change.
    /// </summary>
    partial void OnSelectedOperatorChanged(FilterOperator value) => RaiseValueChanged();
}
