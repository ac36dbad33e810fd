using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class ContentGridDetailPage : Page
{
    public ContentGridDetailViewModel ViewModel
    {
        get;
    }

    public ContentGridDetailPage()
    {
        // The view model is resolved before InitializeComponent so the bindings find it.
        ViewModel = App.GetService<ContentGridDetailViewModel>();
        InitializeComponent();
    }
}
