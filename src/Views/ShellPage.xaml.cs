using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using VelreRia.ViewModels;

namespace VelreRia.Views;

// The manager shell: a NavigationView whose frame shows the registered pages.
public sealed partial class ShellPage : Page
{
    public ShellViewModel ViewModel
    {
        get;
    }

    public ShellPage(ShellViewModel viewModel)
    {
        ViewModel = viewModel;
        InitializeComponent();

        ViewModel.NavigationService.Frame = NavigationFrame;
        ViewModel.NavigationViewService.Initialize(NavigationViewControl);
    }

    public NavigationView NavigationControl => NavigationViewControl;

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        App.MainWindow.Title = Helpers.ResourceExtensions.GetLocalized("AppDisplayName");
    }
}
