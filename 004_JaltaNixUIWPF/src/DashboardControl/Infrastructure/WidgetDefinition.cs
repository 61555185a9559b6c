using System;
using System.Collections.Generic;
using JaltaNix.UI.BusinessLogic.Dashboard;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure;

/// <summary>
/// Metadata for a widget type: how it is shown in the add gallery, the sizes it
/// can be rendered at, and what it needs from the API to have data.
/// </summary>
/// <param name="Type">The persistent widget identity.</param>
/// <param name="Name">Display name shown in the add gallery and the active list.</param>
/// <param name="Description">One-line description shown in the add gallery.</param>
/// <param name="Sizes">
/// Sizes this widget can be rendered at, in display order.
/// </param>
/// <param name="RequiredModules">
/// Modules of which at least one must be registered for the widget to be allowed.
/// </param>
/// <param name="Factory">Creates an instance of the widget.</param>
public sealed record WidgetDefinition(
    WidgetType Type,
    string Name,
    string Description,
    IReadOnlyList<WidgetSize> Sizes,
    DashboardModules RequiredModules,
    Func<WidgetBase> Factory)
{
    /// <summary>
    /// True when any of the widget's required modules is registered.
    /// </summary>
    public bool IsAllowedFor(DashboardModules modules) => (RequiredModules & modules) != DashboardModules.None;

    /// <summary>
    /// Builds a fresh instance of this widget.
    /// </summary>
    public WidgetBase Create()
    {
        // The factory builds a bare instance; the name and sizes applied below come from this
        // definition, so one widget class can be described only here rather than repeating its own
        // metadata.
        var widget = Factory();
        widget.DisplayName = Name;
        // Sizes are passed in display order, which is also the order the S/M/L labels are assigned
        // by position.
        widget.SetAvailableSizes(Sizes);
        return widget;
    }
}
