using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class MainPage : Page
{
    public MainViewModel ViewModel
    {
        get;
    }

    public MainPage()
    {
        ViewModel = App.GetService<MainViewModel>();
        InitializeComponent();
    }
}
