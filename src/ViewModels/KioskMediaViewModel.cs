/*
 * Supplies the media player settings and passes the kiosk service's content sync events on to the
 * media player control. The handlers are attached in the constructor and detached in Dispose. Each
 * handler looks for the window's root Frame and acts only while that frame shows KioskMediaPage,
 * finding the control by its name "mediaPlayer". A sync start shows the indicator. Completion
 * hides it and reloads the playlist only when the sync succeeded.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using VelreRia.Contracts.Services;
using VelreRia.Models;
using System;
using System.Threading.Tasks;

namespace VelreRia.ViewModels
{
    public partial class KioskMediaViewModel : ObservableRecipient, IDisposable
    {
        private readonly IKioskService _kioskService;

        [ObservableProperty]
        private MediaPlayerSettings? _settings;

        public KioskMediaViewModel(IKioskService kioskService)
        {
            _kioskService = kioskService;
            
            _kioskService.ContentSyncStarted += OnContentSyncStarted;
            _kioskService.ContentSyncCompleted += OnContentSyncCompleted;
        }

        public async Task InitializeAsync()
        {
            var kioskSettings = await _kioskService.GetKioskSettingsAsync();
            Settings = kioskSettings.MediaPlayer;
        }

        /// <summary>
        /// Does nothing when the window, the frame or the control is missing, or when another page
        /// is showing.
        /// </summary>
        private async void OnContentSyncStarted(object? sender, EventArgs e)
        {
            try
            {
                var mainWindow = App.MainWindow;
                var frame = mainWindow?.Content as Microsoft.UI.Xaml.Controls.Frame;
                if (frame?.Content is VelreRia.Views.KioskMediaPage mediaPage)
                {
                    var mediaPlayer = mediaPage.FindName("mediaPlayer") as VelreRia.UserControls.MediaPlayer;
                    mediaPlayer?.ShowSyncIndicator();
                }
            }
            catch (Exception)
            {
                // Ignore UI access errors
            }
        }

        private async void OnContentSyncCompleted(object? sender, bool syncSuccess)
        {
            try
            {
                var mainWindow = App.MainWindow;
                var frame = mainWindow?.Content as Microsoft.UI.Xaml.Controls.Frame;
                if (frame?.Content is VelreRia.Views.KioskMediaPage mediaPage)
                {
                    var mediaPlayer = mediaPage.FindName("mediaPlayer") as VelreRia.UserControls.MediaPlayer;
                    if (mediaPlayer != null)
                    {
                        mediaPlayer.HideSyncIndicator();
                        
                        // A failed sync hides the indicator but keeps the current playlist
                        // playing.
                        if (syncSuccess)
                        {
                            await mediaPlayer.RefreshPlaylistAsync();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Ignore UI access errors during background sync
            }
        }

        /// <summary>
        /// Detaches both handlers; until this runs, the service keeps a reference to this view
        /// model and keeps calling its handlers.
        /// </summary>
        public void Dispose()
        {
            _kioskService.ContentSyncStarted -= OnContentSyncStarted;
            _kioskService.ContentSyncCompleted -= OnContentSyncCompleted;
        }
    }
}
