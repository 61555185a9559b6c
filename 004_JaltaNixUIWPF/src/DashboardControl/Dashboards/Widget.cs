/*
 * Describes one dashboard widget by name, description and WidgetType, and builds its WidgetBase
 * card on demand through a factory delegate supplied at construction.
 */
using JaltaNix.UI.WPF.DashboardControl.Infrastructure;
using JaltaNix.UI.WPF.DashboardControl.WidgetsCards;
using System;

namespace JaltaNix.UI.WPF.DashboardControl.Dashboards
{
    public class Widget
    {
        private readonly Func<WidgetBase> _createWidget;

        public Widget(string name, string description, WidgetType type, Func<WidgetBase> createWidget = null)
        {
            _createWidget = createWidget;
            Description = description;
            Type = type;
            Name = name;
        }
        public string Description { get; }
        public WidgetType Type { get; }
        public string Name { get; }
        public WidgetBase CreateWidget()
        {
            // Each call runs the factory again; if no factory was passed, _createWidget is null
            // and Invoke throws NullReferenceException.
            return _createWidget.Invoke();
        }
    }
}
