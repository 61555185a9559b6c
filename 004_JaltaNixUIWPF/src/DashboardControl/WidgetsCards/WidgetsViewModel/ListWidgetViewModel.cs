/*
 * Abstract base for two-by-two list widgets. It exposes a headline, its caption and the rows as
 * observable properties generated by the MVVM toolkit, and subclasses fill them in. The rows start
 * empty rather than null.
 */
using System.Collections.Generic;
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using CommunityToolkit.Mvvm.ComponentModel;

namespace JaltaNix.UI.WPF.DashboardControl.WidgetsCards.WidgetsViewModel;

public abstract partial class ListWidgetViewModel : TitledWidget
{
    [ObservableProperty]
    private string headline;

    [ObservableProperty]
    private string headlineCaption;

    [ObservableProperty]
    private IReadOnlyList<ListRow> rows = [];

    protected ListWidgetViewModel(WidgetType type, string title, string accentColor)
        : base(WidgetSize.TwoByTwo, type, title, accentColor) { }
}
