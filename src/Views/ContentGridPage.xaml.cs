using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class ContentGridPage : Page
{
    public ContentGridViewModel ViewModel
    {
        get;
    }

    public ContentGridPage()
    {
        // The view model is resolved before InitializeComponent so the bindings find it.
        ViewModel = App.GetService<ContentGridViewModel>();
        InitializeComponent();
    }

    private void OnItemClick(object sender, ItemClickEventArgs e) => ViewModel.ItemClickCommand.Execute(e.ClickedItem);
}
