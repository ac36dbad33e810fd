using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.Models;
using VelreRia.ViewModels;

namespace VelreRia.Views;

public sealed partial class KioskMediaPage : Page
{
    public KioskMediaViewModel ViewModel
    {
        get;
    }

    public KioskMediaPage()
    {
        ViewModel = App.GetService<KioskMediaViewModel>();
        InitializeComponent();
    }

    protected override async void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        await ViewModel.InitializeAsync();
        mediaPlayer.Settings = ViewModel.Settings ?? new MediaPlayerSettings();
        await mediaPlayer.RefreshPlaylistAsync();
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        ViewModel.Dispose();
    }
}
