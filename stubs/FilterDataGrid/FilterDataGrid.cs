// BUILD STAND-IN for the FilterDataGrid package, which NuGet does not serve here; on Windows 004 uses the real
// package. Holds only what 004 uses: the grid (a plain WPF DataGrid, without the column filter popups) with the
// properties its XAML sets and ItemsSourceCount, and the filterable text column.
using System.Collections;

namespace FilterDataGrid;

/// <summary>The language of the filter texts; 004 only names Spanish.</summary>
public enum Local
{
    Spanish,
}

public class FilterDataGrid : System.Windows.Controls.DataGrid
{
    public string? DateFormatString { get; set; }

    public Local FilterLanguage { get; set; }

    public bool IsClearFiltersVisible { get; set; }

    public double NumberingColumnWidth { get; set; }

    public bool ShowElapsedTime { get; set; }

    public bool ShowRowsCount { get; set; }

    public bool ShowStatusBar { get; set; }

    /// <summary>The number of rows in ItemsSource (the stand-in filters nothing, so all of them).</summary>
    public int ItemsSourceCount => ItemsSource switch
    {
        null => 0,
        ICollection collection => collection.Count,
        IEnumerable items => items.Cast<object>().Count(),
    };
}

public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn
{
    public bool IsColumnFiltered { get; set; }
}
