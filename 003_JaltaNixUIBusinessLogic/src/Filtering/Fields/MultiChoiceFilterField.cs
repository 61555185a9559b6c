/*
 * Mirrors the grid rows whose check flag is set into SelectedItems. Every description, tooltip and
 * the criterion's code list are read from that mirror. The rows' own flags are the source of
 * truth, so RefreshSelection must run after anything changes them or replaces Items; until then,
 * the chips and texts lag behind. Removing a chip and Clear both uncheck rows first and then
 * refresh.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using JaltaNix.Utilities.ListModule;

namespace JaltaNix.UI.BusinessLogic.Filtering.Fields;

/// <summary>
/// A DropDownCheckGrid field - selected rows show as removable chips, so the
/// closed state never loses track of what was picked.
/// </summary>
public partial class MultiChoiceFilterField : FilterFieldViewModel
{
    private const int MaxTooltipItems = 20;

    public List<dataCheckGrid> Items { get; set; } = new();

    /// <summary>Whether the underlying grid draws each row's image.</summary>
    public bool ShowPhotos { get; set; }

    public ObservableCollection<dataCheckGrid> SelectedItems { get; } = new();

    public MultiChoiceFilterField(string key, string label, bool pinned = false)
        : base(key, label, pinned)
    {
    }

    /// <summary>
    /// Rebuilds the mirror from scratch in Items order. It then raises the base notifications so
    /// that HasValue, the summaries and the tooltips are read again.
    /// </summary>
    public void RefreshSelection()
    {
        SelectedItems.Clear();
        foreach (var item in Items.Where(i => i.check))
            SelectedItems.Add(item);

        RaiseValueChanged();
    }

    [RelayCommand]
    private void RemoveItem(dataCheckGrid? item)
    {
        if (item == null)
            return;

        // The row itself is unchecked, so the grid and the chips stay in agreement after the
        // refresh.
        item.check = false;
        RefreshSelection();
    }

    protected override IReadOnlyList<FilterOperatorOption> BuildOperatorOptions()
        => FilterOperators.Options(FilterOperator.In, FilterOperator.NotIn);

    public override bool HasValue => SelectedItems.Count > 0;

    protected override string DescribeValue()
    {
        if (!HasValue)
            return "todos";

        // One row shows its description. Two or more show only a count, as in "3 seleccionados".
        return SelectedItems.Count == 1 ? SelectedItems[0].descripcion! : $"{SelectedItems.Count} seleccionados";
    }

    private IEnumerable<string> SelectedLabels => SelectedItems.Select(i => $"{i.codigo} - {i.descripcion}");

    public override string DetailText => HasValue ? string.Join(", ", SelectedLabels) : "todos";

    public override string TooltipText
    {
        get
        {
            if (!HasValue)
                return Description;

            // A long list gets cut off after the first entries - the rule still names the field and how many were matched.
            var listed = string.Join("\n", SelectedLabels.Take(MaxTooltipItems));
            // For example, 25 selected rows list the first 20 and add "y 5 mas...". With 20 or
            // fewer, hidden is zero or less and no tail is added.
            var hidden = SelectedItems.Count - MaxTooltipItems;
            return hidden > 0
                ? $"{Label} ({SelectedItems.Count})\n{listed}\ny {hidden} mas..."
                : $"{Label} ({SelectedItems.Count})\n{listed}";
        }
    }

    public override void Clear()
    {
        foreach (var item in Items)
            item.check = false;

        RefreshSelection();
    }

    public override void Reset() => Clear();

    protected override object BuildValue() => null!;

    /// <summary>
    /// Codes follow SelectedItems order. BuildValue gives null, so the selection reaches the
    /// criterion only through this list.
    /// </summary>
    protected override IReadOnlyList<string> BuildCodes()
        => SelectedItems.Select(i => i.codigo!).ToList();
}
