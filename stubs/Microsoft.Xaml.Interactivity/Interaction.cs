// Stand-in for the Microsoft.Xaml.Behaviors.WinUI.Managed package (not served here): see Behavior.cs.
using Microsoft.UI.Xaml;

namespace Microsoft.Xaml.Interactivity;

/// <summary>The <c>Interaction.Behaviors</c> attached property.</summary>
public sealed class Interaction
{
    private Interaction()
    {
    }

    public static readonly DependencyProperty BehaviorsProperty =
        DependencyProperty.RegisterAttached("Behaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null, OnBehaviorsChanged));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        var behaviors = (BehaviorCollection?)obj.GetValue(BehaviorsProperty);
        if (behaviors is null)
        {
            behaviors = new BehaviorCollection();
            obj.SetValue(BehaviorsProperty, behaviors);
        }

        return behaviors;
    }

    public static void SetBehaviors(DependencyObject obj, BehaviorCollection value) => obj.SetValue(BehaviorsProperty, value);

    private static void OnBehaviorsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
    {
        if (args.OldValue is BehaviorCollection oldBehaviors)
        {
            oldBehaviors.Detach();
        }

        if (args.NewValue is BehaviorCollection newBehaviors)
        {
            newBehaviors.Attach(sender);
            if (sender is FrameworkElement element)
            {
                // An element that leaves the tree lets its behaviors go, and takes them back when it
                // is loaded again.
                element.Loaded -= OnLoaded;
                element.Loaded += OnLoaded;
                element.Unloaded -= OnUnloaded;
                element.Unloaded += OnUnloaded;
            }
        }
    }

    private static void OnLoaded(object sender, RoutedEventArgs e) => GetBehaviors((DependencyObject)sender).Attach((DependencyObject)sender);

    private static void OnUnloaded(object sender, RoutedEventArgs e) => GetBehaviors((DependencyObject)sender).Detach();
}
