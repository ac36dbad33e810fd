// Stand-in for the Microsoft.Xaml.Behaviors.WinUI.Managed package (not served here): the behavior
// base classes, the behavior collection and the Interaction.Behaviors attached property the project
// and its XAML type info use. Behaviors attach to their element as soon as the collection is set on
// it, detach when the element unloads and attach again when it loads.
using Microsoft.UI.Xaml;

namespace Microsoft.Xaml.Interactivity;

/// <summary>A behavior that attaches to one <see cref="DependencyObject"/>.</summary>
public abstract partial class Behavior : DependencyObject
{
    public DependencyObject? AssociatedObject { get; private set; }

    public void Attach(DependencyObject associatedObject)
    {
        if (ReferenceEquals(associatedObject, AssociatedObject))
        {
            return;
        }

        if (AssociatedObject is not null)
        {
            throw new InvalidOperationException("A behavior cannot be attached to more than one object at a time.");
        }

        AssociatedObject = associatedObject;
        OnAttached();
    }

    public void Detach()
    {
        if (AssociatedObject is null)
        {
            return;
        }

        OnDetaching();
        AssociatedObject = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
}

/// <summary>A behavior that attaches only to objects of type <typeparamref name="T"/>.</summary>
public abstract partial class Behavior<T> : Behavior
    where T : DependencyObject
{
    public new T AssociatedObject => (T)base.AssociatedObject!;

    protected override void OnAttached()
    {
        base.OnAttached();
        if (base.AssociatedObject is not T)
        {
            throw new InvalidOperationException($"{GetType().Name} can only be attached to a {typeof(T).Name}.");
        }
    }
}
