using System.Collections.ObjectModel;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.DashBoard;

/// <summary>A named chart series of the dashboard widgets.</summary>
public class SeriesData
{
    public string DisplayName { get; set; } = "";
    public ObservableCollection<SeriesItems> Items { get; set; } = new();
}

/// <summary>One point of a <see cref="SeriesData"/>.</summary>
public class SeriesItems
{
    public string Category { get; set; } = "";
    public double Number { get; set; }
}
