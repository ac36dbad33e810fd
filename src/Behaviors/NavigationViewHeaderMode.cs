namespace VelreRia.Behaviors;

/// <summary>
/// Always is the default value of the HeaderMode attached property.
/// </summary>
public enum NavigationViewHeaderMode
{
    Always,
    Never,
    Minimal
}
