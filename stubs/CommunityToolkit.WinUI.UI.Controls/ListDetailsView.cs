// Stand-in for the CommunityToolkit.WinUI.UI.Controls 7.x package (not served here): ListDetailsView
// and AdaptiveGridView as the project's XAML type info names them, with only the members it uses.
// They hold their values and add no behaviour of their own; the project's pages use WinUI controls.
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace CommunityToolkit.WinUI.UI.Controls;

public enum BackButtonBehavior { Automatic, Inline, System, Manual }

public enum ListDetailsViewState { List, Details, Both }

public partial class ListDetailsView : ItemsControl
{
    public BackButtonBehavior BackButtonBehavior { get; set; }

    public DataTemplate? DetailsTemplate { get; set; }

    public DataTemplate? ListHeaderTemplate { get; set; }

    public DataTemplate? NoSelectionContentTemplate { get; set; }

    public object? SelectedItem { get; set; }

    public int SelectedIndex { get; set; } = -1;

    public DataTemplateSelector? DetailsContentTemplateSelector { get; set; }

    public DataTemplateSelector? ListPaneItemTemplateSelector { get; set; }

    public Brush? DetailsPaneBackground { get; set; }

    public Brush? ListPaneBackground { get; set; }

    public object? ListHeader { get; set; }

    public object? ListPaneEmptyContent { get; set; }

    public DataTemplate? ListPaneEmptyContentTemplate { get; set; }

    public object? DetailsHeader { get; set; }

    public DataTemplate? DetailsHeaderTemplate { get; set; }

    public double ListPaneWidth { get; set; } = 320;

    public object? NoSelectionContent { get; set; }

    public ListDetailsViewState ViewState { get; }

    public CommandBar? ListCommandBar { get; set; }

    public CommandBar? DetailsCommandBar { get; set; }

    public double CompactModeThresholdWidth { get; set; } = 720;

    public Func<object, object>? MapDetails { get; set; }
}

public partial class AdaptiveGridView : GridView
{
}
