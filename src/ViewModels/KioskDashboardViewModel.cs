/*
 * Holds the dashboard's display state, loaded from the kiosk service. This state is the desktop
 * settings, the main background path and image, the tile background image, and whether kiosk
 * (non-manager) mode is on. InitializeAsync loads all of it, while RefreshBackgroundAsync reloads
 * the background path and both images. RefreshTileBackgroundAsync replaces Settings and reloads
 * only the tile image, and it runs whenever the service raises SettingsUpdated. Both image loaders
 * turn an existing local file into a BitmapImage and otherwise set the source to null. The tile
 * path is mirrored into a static on TileBackgroundConverter, and each change of the tile image
 * re-sets that static and raises TileBackgroundChanged.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using System;
using System.IO;
using System.Threading.Tasks;

namespace VelreRia.ViewModels
{
    public partial class KioskDashboardViewModel : ObservableRecipient
    {
        /// <summary>
        /// Supplies the settings and the manager-mode flag, and raises SettingsUpdated.
        /// </summary>
        private readonly IKioskService _kioskService;

        [ObservableProperty]
        private DesktopSettings? _settings;

        [ObservableProperty]
        private string _backgroundImage = "";

        [ObservableProperty]
        private Microsoft.UI.Xaml.Media.ImageSource? _backgroundImageSource;

        [ObservableProperty]
        private Microsoft.UI.Xaml.Media.ImageSource? _tileBackgroundImageSource;

        [ObservableProperty]
        private bool _isKioskMode;

        public KioskDashboardViewModel(IKioskService kioskService)
        {
            _kioskService = kioskService;
            // Starts with default settings so GetTimeFormat and the tile loader see a non-null
            // Settings before InitializeAsync has finished.
            Settings = new DesktopSettings();
            
            // Subscribe to settings updates for tile background refresh
            _kioskService.SettingsUpdated += async (sender, settings) =>
            {
                // The settings passed with the event are ignored; the handler fetches them again
                // from the service.
                await RefreshTileBackgroundAsync();
            };
        }

        public async Task InitializeAsync()
        {
            var kioskSettings = await _kioskService.GetKioskSettingsAsync();
            Settings = kioskSettings.Desktop;
            BackgroundImage = kioskSettings.Desktop.BackgroundImage;
            var isManagerMode = await _kioskService.IsManagerModeAsync();
            // Kiosk mode is simply the inverse of manager mode.
            IsKioskMode = !isManagerMode;
            
            // Set the static variable for tile background
            VelreRia.Helpers.TileBackgroundConverter.CurrentTileBackgroundPath = Settings.TileBackgroundImage;
            
            // Load background image
            await LoadBackgroundImageAsync();
            
            // Load tile background image
            await LoadTileBackgroundImageAsync();
        }

        /// <summary>
        /// A full reload, identical to the first initialization.
        /// </summary>
        public async Task RefreshAsync()
        {
            await InitializeAsync();
        }

        /// <summary>
        /// Leaves Settings as it was, so the tile image below is reloaded from the current Settings
        /// rather than from the settings just fetched.
        /// </summary>
        public async Task RefreshBackgroundAsync()
        {
            var kioskSettings = await _kioskService.GetKioskSettingsAsync();
            
            BackgroundImage = kioskSettings.Desktop.BackgroundImage;
            
            // Load background image
            await LoadBackgroundImageAsync();
            
            // Load tile background image
            await LoadTileBackgroundImageAsync();
        }

        /// <summary>
        /// Replaces Settings but not BackgroundImage, so the main background and its image stay
        /// unchanged.
        /// </summary>
        public async Task RefreshTileBackgroundAsync()
        {
            var kioskSettings = await _kioskService.GetKioskSettingsAsync();
            Settings = kioskSettings.Desktop;
            
            // Update the static variable for tile background without affecting main background
            VelreRia.Helpers.TileBackgroundConverter.CurrentTileBackgroundPath = Settings.TileBackgroundImage;
            
            // Load tile background image
            await LoadTileBackgroundImageAsync();
        }

        /// <summary>
        /// Re-reads only the mode flag, leaving settings and images alone.
        /// </summary>
        public async Task UpdateKioskModeAsync()
        {
            var isManagerMode = await _kioskService.IsManagerModeAsync();
            IsKioskMode = !isManagerMode;
        }

        /// <summary>
        /// Returns a .NET custom time format for the clock. Hour12 gives "h:mm tt" (15:05 shows as
        /// 3:05 PM), Hour24 gives "HH:mm" (15:05), and Disabled gives an empty string. Any other
        /// value falls back to 12-hour, and null settings give 24-hour.
        /// </summary>
        public string GetTimeFormat()
        {
            if (Settings == null) return "HH:mm";

            return Settings.TimeFormat switch
            {
                TimeFormat.Hour12 => "h:mm tt",
                TimeFormat.Hour24 => "HH:mm",
                TimeFormat.Disabled => "",
                _ => "h:mm tt"
            };
        }

        /// <summary>
        /// Tiles whose type is "rssreader" in any letter case get the caller's image back as
        /// passed. Every other tile gets the shared tile background, or the packaged
        /// TileBackground.png asset when no tile image has loaded.
        /// </summary>
        public Microsoft.UI.Xaml.Media.ImageSource GetTileBackgroundImage(string? tileType, Microsoft.UI.Xaml.Media.ImageSource? tileBackgroundImage)
        {
            if (tileType?.ToLower() == "rssreader")
            {
                return tileBackgroundImage!;
            }
            return TileBackgroundImageSource ?? new Microsoft.UI.Xaml.Media.Imaging.BitmapImage(new Uri("ms-appx:///Assets/TileBackground.png"));
        }

        private async Task LoadBackgroundImageAsync()
        {
            try
            {
                // Only a path to an existing local file is loaded. URLs, relative or missing
                // paths, an empty path and any read or decode error all leave
                // BackgroundImageSource null.
                if (!string.IsNullOrEmpty(BackgroundImage) && System.IO.File.Exists(BackgroundImage))
                {
                    // Open the file read-only and release it once the image is loaded
                    using var fileStream = System.IO.File.OpenRead(BackgroundImage);
                    var bitmapImage = new Microsoft.UI.Xaml.Media.Imaging.BitmapImage();
                    // SetSourceAsync reads the stream before the using declaration disposes it at
                    // method exit.
                    await bitmapImage.SetSourceAsync(fileStream.AsRandomAccessStream());
                    BackgroundImageSource = bitmapImage;
                }
                else if (!string.IsNullOrEmpty(BackgroundImage))
                {
                    // If file doesn't exist but path is provided (could be URL)
                    if (BackgroundImage.StartsWith("http://") || BackgroundImage.StartsWith("https://"))
                    {
                        BackgroundImageSource = null;
                    }
                    else
                    {
                        // For relative paths or invalid paths, use null to trigger fallback
                        BackgroundImageSource = null;
                    }
                }
                else
                {
                    BackgroundImageSource = null;
                }
            }
            catch (Exception)
            {
                // If there's any error loading the background image, fall back to default
                BackgroundImageSource = null;
            }
        }

        /// <summary>
        /// Follows the same rules as LoadBackgroundImageAsync but reads
        /// Settings.TileBackgroundImage, and null Settings also clears the image.
        /// </summary>
        private async Task LoadTileBackgroundImageAsync()
        {
            try
            {
                if (Settings == null)
                {
                    TileBackgroundImageSource = null;
                    return;
                }

                var tileBackgroundPath = Settings.TileBackgroundImage;
                
                if (!string.IsNullOrEmpty(tileBackgroundPath) && System.IO.File.Exists(tileBackgroundPath))
                {
                    // Open the file read-only and release it once the image is loaded
                    using var fileStream = System.IO.File.OpenRead(tileBackgroundPath);
                    var bitmapImage = new Microsoft.UI.Xaml.Media.Imaging.BitmapImage();
                    await bitmapImage.SetSourceAsync(fileStream.AsRandomAccessStream());
                    // An assignment that changes the value runs
                    // OnTileBackgroundImageSourceChanged; assigning null when the value is already
                    // null does not.
                    TileBackgroundImageSource = bitmapImage;
                }
                else if (!string.IsNullOrEmpty(tileBackgroundPath))
                {
                    // If file doesn't exist but path is provided (could be URL)
                    if (tileBackgroundPath.StartsWith("http://") || tileBackgroundPath.StartsWith("https://"))
                    {
                        TileBackgroundImageSource = null;
                    }
                    else
                    {
                        // For relative paths or invalid paths, use null to trigger fallback
                        TileBackgroundImageSource = null;
                    }
                }
                else
                {
                    TileBackgroundImageSource = null;
                }
            }
            catch (Exception)
            {
                // If there's any error loading the tile background image, fall back to default
                TileBackgroundImageSource = null;
            }
        }

        /// <summary>
        /// Raised after each change of TileBackgroundImageSource so listeners can redraw the tiles.
        /// </summary>
        public event Action? TileBackgroundChanged;

        partial void OnTileBackgroundImageSourceChanged(Microsoft.UI.Xaml.Media.ImageSource? value)
        {
            // Keeps the converter's static path in step even when the change comes from
            // RefreshBackgroundAsync, which does not set the static itself.
            VelreRia.Helpers.TileBackgroundConverter.CurrentTileBackgroundPath = Settings?.TileBackgroundImage;
            TileBackgroundChanged?.Invoke();
        }
    }
}
