// Stand-in for the Microsoft.Xaml.Behaviors.WinUI.Managed package (not served here): see Behavior.cs.
using Microsoft.UI.Xaml;
using Windows.Foundation.Collections;

namespace Microsoft.Xaml.Interactivity;

/// <summary>The behaviors of one element; attaching the collection attaches each behavior in it.</summary>
public sealed partial class BehaviorCollection : DependencyObjectCollection
{
    private readonly List<Behavior> _attached = new();

    public BehaviorCollection()
    {
        VectorChanged += OnVectorChanged;
    }

    public DependencyObject? AssociatedObject { get; private set; }

    public void Attach(DependencyObject associatedObject)
    {
        if (ReferenceEquals(associatedObject, AssociatedObject))
        {
            return;
        }

        if (AssociatedObject is not null)
        {
            throw new InvalidOperationException("A behavior collection cannot be attached to more than one object at a time.");
        }

        AssociatedObject = associatedObject;
        foreach (var item in this)
        {
            AttachItem(item);
        }
    }

    public void Detach()
    {
        foreach (var behavior in _attached)
        {
            behavior.Detach();
        }

        _attached.Clear();
        AssociatedObject = null;
    }

    private void OnVectorChanged(IObservableVector<DependencyObject> sender, IVectorChangedEventArgs args)
    {
        if (AssociatedObject is null)
        {
            return;
        }

        // Bring the attached set in line with the collection's items.
        foreach (var behavior in _attached.Where(b => !Contains(b)).ToList())
        {
            behavior.Detach();
            _attached.Remove(behavior);
        }

        foreach (var item in this)
        {
            AttachItem(item);
        }
    }

    private void AttachItem(DependencyObject item)
    {
        if (item is not Behavior behavior)
        {
            throw new InvalidOperationException("Only behaviors can be added to a BehaviorCollection.");
        }

        if (!_attached.Contains(behavior))
        {
            behavior.Attach(AssociatedObject!);
            _attached.Add(behavior);
        }
    }
}
