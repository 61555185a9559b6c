// BUILD STAND-IN for the Microsoft.Xaml.Behaviors.Wpf package (assembly Microsoft.Xaml.Behaviors), which NuGet does
// not serve here; on Windows 004 uses the real package. Holds only what 004 uses: Behavior<T> with
// AssociatedObject, OnAttached and OnDetaching (004's DecimalInputBehavior), attached to an element from code.
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior<T> : DependencyObject where T : DependencyObject
{
    protected T AssociatedObject { get; private set; } = null!;

    public void Attach(DependencyObject dependencyObject)
    {
        AssociatedObject = (T)dependencyObject;
        OnAttached();
    }

    public void Detach()
    {
        OnDetaching();
        AssociatedObject = null!;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
}
