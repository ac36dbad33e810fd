using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.Contracts.Services;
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

        // With dual screen on, a second window mirrors the player.
        if ((await App.GetService<IKioskService>().GetKioskSettingsAsync()).Desktop.DualScreenEnabled)
        {
            await App.GetService<ISecondaryWindowService>().CreateSecondaryWindowAsync(mediaPlayer);
        }
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        App.GetService<ISecondaryWindowService>().CloseSecondaryWindow();
        ViewModel.Dispose();
    }
}
