using VelreRia.Models;

namespace VelreRia.Contracts.Services;

public interface IKioskService
{
    event EventHandler<bool>? ContentSyncCompleted;
    event EventHandler? ContentSyncStarted;
    event EventHandler<KioskSettings>? SettingsUpdated;

    Task<KioskSettings> GetKioskSettingsAsync();
    Task SaveKioskSettingsAsync(KioskSettings settings);
    Task<bool> IsManagerModeAsync();
    /// <summary>
    /// Returns null when no device code is obtained.
    /// </summary>
    Task<DeviceCodeResponse?> RequestDeviceCodeAsync(string hardwareFingerprint);
    /// <summary>
    /// The interval and lifetime come from the device code response. Cancellation ends the wait
    /// early.
    /// </summary>
    Task<TokenResponse?> PollForTokenAsync(string deviceCode, int intervalSeconds, int expiresInSeconds, CancellationToken cancellationToken);
    Task<PairingData?> GetPairingDataAsync();
    Task SavePairingDataAsync(PairingData pairingData);
    Task<bool> IsPairedAsync();
    Task UnpairKioskAsync();
    Task ClearCorruptedPairingDataAsync();
    Task<bool> SyncContentAsync();
    /// <summary>
    /// Returns the failure message alongside the success flag.
    /// </summary>
    Task<(bool Success, string? ErrorMessage)> DownloadPlaylistWithErrorAsync();
    Task<bool> PerformStartupSyncAsync();
}
