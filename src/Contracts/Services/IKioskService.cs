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
    Task SetManagerModeAsync(bool isManager);
    Task<DeviceCodeResponse?> RequestDeviceCodeAsync(string hardwareFingerprint);
    Task<TokenResponse?> PollForTokenAsync(string deviceCode, int intervalSeconds, int expiresInSeconds, CancellationToken cancellationToken);
    Task<bool> PairKioskWithDeviceCodeAsync(string instanceId, string hardwareFingerprint, CancellationToken cancellationToken = default);
    Task<PairingResponse?> PairKioskAsync(string pairingCode, string instanceId, string hardwareFingerprint);
    Task<PairingStatusResponse?> CheckPairingStatusAsync(string pairingLicense, string hardwareFingerprint);
    Task<PairingData?> GetPairingDataAsync();
    Task SavePairingDataAsync(PairingData pairingData);
    Task<bool> IsPairedAsync();
    Task UnpairKioskAsync();
    Task ClearCorruptedPairingDataAsync();
    Task DebugLocalSettingsContentAsync();
    Task<bool> SyncDatabaseDownAsync();
    Task<bool> SyncContentAsync();
    Task<bool> DownloadPlaylistAsync();
    Task<(bool Success, string? ErrorMessage)> DownloadPlaylistWithErrorAsync();
    Task<bool> DownloadMediaFilesAsync(List<string> fullPaths);
    Task<string> GetPlaylistUrlAsync();
    Task<bool> IsPlaylistUpdatedAsync();
    Task<bool> PerformStartupSyncAsync();
}
