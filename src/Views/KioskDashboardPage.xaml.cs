using System.Collections.ObjectModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;
using VelreRia.Helpers;
using VelreRia.Models;
using VelreRia.Services;
using VelreRia.ViewModels;

namespace VelreRia.Views;

/// <summary>
/// The desktop's home: background image, clock and the active app tiles. A browser tile opens its
/// page in the frame this page is shown in; an RSS reader tile shows its feed's newest item.
/// </summary>
public sealed partial class KioskDashboardPage : Page
{
    private const string DefaultBackgroundImage = "ms-appx:///Assets/background.png";

    private readonly IAppTileService _appTileService;
    private readonly IRSSService _rssService;
    private readonly DispatcherTimer _clockTimer = new() { Interval = TimeSpan.FromSeconds(1) };

    public KioskDashboardViewModel ViewModel
    {
        get;
    }

    public ObservableCollection<AppTile> Tiles { get; } = new();

    public KioskDashboardPage()
    {
        ViewModel = App.GetService<KioskDashboardViewModel>();
        _appTileService = App.GetService<IAppTileService>();
        _rssService = App.GetService<IRSSService>();
        InitializeComponent();
        _clockTimer.Tick += (sender, e) => UpdateClock();
    }

    protected override async void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        ViewModel.TileBackgroundChanged += OnTileBackgroundChanged;
        await ViewModel.InitializeAsync();
        UpdateClock();
        _clockTimer.Start();
        await LoadTilesAsync();
        Bindings.Update();
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        _clockTimer.Stop();
        ViewModel.TileBackgroundChanged -= OnTileBackgroundChanged;
    }

    /// <summary>
    /// The configured background, or the packaged one when none could be loaded.
    /// </summary>
    public ImageSource GetBackgroundImage(ImageSource? backgroundImageSource) =>
        backgroundImageSource ?? new BitmapImage(new Uri(DefaultBackgroundImage));

    private async Task LoadTilesAsync()
    {
        var tiles = await _appTileService.GetActiveAppTilesAsync();

        Tiles.Clear();
        foreach (var tile in tiles)
        {
            tile.TileBackgroundImage = ViewModel.GetTileBackgroundImage(tile.Type, tile.TileBackgroundImage);
            if (tile.IsIconImage)
            {
                tile.TileIconImage = TileBackgroundConverter.LoadImage(tile.TileIcon);
            }

            Tiles.Add(tile);
        }
    }

    private void UpdateClock()
    {
        var timeFormat = ViewModel.GetTimeFormat();
        ClockText.Text = string.IsNullOrEmpty(timeFormat) ? string.Empty : DateTime.Now.ToString(timeFormat);
    }

    private void OnTileBackgroundChanged()
    {
        // Settings updates may arrive off the UI thread.
        DispatcherQueue.TryEnqueue(() =>
        {
            foreach (var tile in Tiles)
            {
                tile.TileBackgroundImage = ViewModel.GetTileBackgroundImage(tile.Type, tile.TileBackgroundImage);
            }
        });
    }

    private void OnTileTapped(object sender, TappedRoutedEventArgs e)
    {
        if ((sender as FrameworkElement)?.DataContext is AppTile tile && AppTileTypeHelper.GetBrowserUri(tile) is Uri uri)
        {
            Frame.Navigate(typeof(KioskWebPage), uri);
        }
    }

    private async void OnRssTitleDataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
    {
        if (sender is not TextBlock textBlock || args.NewValue is not AppTile tile || textBlock.Tag == tile)
        {
            return;
        }

        textBlock.Tag = tile;
        if (AppTileTypeHelper.GetFeedUri(tile) is Uri feedUri)
        {
            var latestItem = await _rssService.GetLatestRSSItemAsync(feedUri.AbsoluteUri);
            if (textBlock.Tag == tile)
            {
                textBlock.Text = latestItem?.Title ?? string.Empty;
            }
        }
    }
}
