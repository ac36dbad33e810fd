// Stand-in for the CommunityToolkit.WinUI.UI.Animations 7.x package (not served here). The project's
// XAML type info names the Connected animation helper as a type; no page uses its attached properties.
namespace CommunityToolkit.WinUI.UI.Animations;

public static class Connected
{
}
