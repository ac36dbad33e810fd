/*
 * Drives the shell's back button, its selected navigation item and a pair-or-sync button from
 * navigation events and kiosk service events. The constructor subscribes to navigation and to the
 * kiosk service's sync start and completion events, then starts a status refresh without awaiting
 * it. The events and the click command share IsSyncing, PairingSyncStatusText and
 * IsPairingSyncEnabled. UpdatePairingSyncStatusAsync rebuilds the label from the paired check plus
 * IsSyncing, so callers set IsSyncing before invoking it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using VelreRia.Contracts.Services;
using VelreRia.Views;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;

namespace VelreRia.ViewModels;

public partial class ShellViewModel : ObservableRecipient
{
    [ObservableProperty]
    private bool isBackEnabled;

    [ObservableProperty]
    private object? selected;

    [ObservableProperty]
    private string pairingSyncStatusText = "Pair to Sync";

    [ObservableProperty]
    private bool isPairingSyncEnabled = true;

    [ObservableProperty]
    private bool isSyncing;

    private readonly IKioskService _kioskService;

    public INavigationService NavigationService
    {
        get;
    }

    public INavigationViewService NavigationViewService
    {
        get;
    }

    public ShellViewModel(
        INavigationService navigationService,
        INavigationViewService navigationViewService,
        IKioskService kioskService)
    {
        NavigationService = navigationService;
        NavigationService.Navigated += OnNavigated;
        NavigationViewService = navigationViewService;
        _kioskService = kioskService;

        _kioskService.ContentSyncStarted += OnContentSyncStarted;
        _kioskService.ContentSyncCompleted += OnContentSyncCompleted;

        // The discarded task cannot fault, because UpdatePairingSyncStatusAsync catches every
        // exception itself.
        _ = UpdatePairingSyncStatusAsync();
    }

    private void OnContentSyncStarted(object? sender, EventArgs e)
    {
        IsSyncing = true;
        PairingSyncStatusText = "Paired, Syncing...";
        IsPairingSyncEnabled = false;
    }

    private void OnContentSyncCompleted(object? sender, bool success)
    {
        // IsSyncing is cleared before the refresh so that a paired kiosk reads "Paired, Synced".
        // The success flag does not change the outcome.
        IsSyncing = false;
        _ = UpdatePairingSyncStatusAsync();
    }

    private async Task UpdatePairingSyncStatusAsync()
    {
        try
        {
            bool isPaired = await _kioskService.IsPairedAsync();
            if (isPaired)
            {
                if (IsSyncing)
                {
                    PairingSyncStatusText = "Paired, Syncing...";
                    IsPairingSyncEnabled = false;
                }
                else
                {
                    PairingSyncStatusText = "Paired, Synced";
                    IsPairingSyncEnabled = true;
                }
            }
            else
            {
                PairingSyncStatusText = "Pair to Sync";
                IsPairingSyncEnabled = true;
            }
        }
        catch
        {
            PairingSyncStatusText = "Pair to Sync";
            IsPairingSyncEnabled = true;
        }
    }

    [RelayCommand]
    private async Task HandlePairingSyncClickAsync()
    {
        bool isPaired = await _kioskService.IsPairedAsync();
        if (!isPaired)
        {
            var dialog = new PairingDialog
            {
                Width = 1400
            };
            // The dialog takes its XamlRoot from the main window's content when one is available.
            // Otherwise it is shown without a XamlRoot.
            if (App.MainWindow is Window window && window.Content is FrameworkElement rootElement)
            {
                dialog.XamlRoot = rootElement.XamlRoot;
            }

            await dialog.ShowAsync();
            // The status is refreshed whatever the dialog result, since pairing may have completed
            // inside the dialog.
            await UpdatePairingSyncStatusAsync();
            return;
        }

        IsSyncing = true;
        PairingSyncStatusText = "Paired, Syncing...";
        IsPairingSyncEnabled = false;

        // The exception is held so that IsSyncing is reset and the label refreshed even when sync
        // fails. It is then rethrown with its original stack trace through ExceptionDispatchInfo.
        System.Exception? capturedException = null;

        try
        {
            await _kioskService.SyncContentAsync();
        }
        catch (Exception ex)
        {
            capturedException = ex;
        }

        IsSyncing = false;
        await UpdatePairingSyncStatusAsync();

        if (capturedException != null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(capturedException).Throw();
        }
    }

    private void OnNavigated(object sender, NavigationEventArgs e)
    {
        IsBackEnabled = NavigationService.CanGoBack;

        // The settings page selects the view service's SettingsItem directly instead of looking it
        // up by page type.
        if (e.SourcePageType == typeof(SettingsPage))
        {
            Selected = NavigationViewService.SettingsItem;
            return;
        }

        var selectedItem = NavigationViewService.GetSelectedItem(e.SourcePageType);
        // A page with no matching menu item leaves the previous selection unchanged.
        if (selectedItem != null)
        {
            Selected = selectedItem;
        }
    }
}
