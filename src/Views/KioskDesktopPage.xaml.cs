using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class KioskDesktopPage : Page
{
    private readonly KioskDesktopViewModel _viewModel;

    public KioskDesktopPage()
    {
        _viewModel = App.GetService<KioskDesktopViewModel>();
        InitializeComponent();
    }

    protected override async void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        await _viewModel.InitializeAsync();
        KioskFrameInstance.Navigate(typeof(KioskDashboardPage));
    }
}
