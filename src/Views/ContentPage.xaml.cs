using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class ContentPage : Page
{
    public ContentViewModel ViewModel
    {
        get;
    }

    public ContentPage()
    {
        // The view model is resolved before InitializeComponent so the bindings find it.
        ViewModel = App.GetService<ContentViewModel>();
        InitializeComponent();
    }
}
