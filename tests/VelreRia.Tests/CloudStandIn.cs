using Microsoft.Extensions.Logging.Abstractions;
using VelreRia.Models;
using VelreRia.Services;
using VelreRia.ViewModels;

namespace VelreRia.Tests;

/// <summary>
/// The running stub cloud (stubs/KioskCloud, started by .ci/run): its portal, and the content and
/// update folders it serves, named by the variables it was started with.
/// </summary>
internal static class CloudStandIn
{
    private static readonly HttpClient Http = new();
    private static int _pairings;

    public static string ContentFolder => Environment.GetEnvironmentVariable("KIOSKCLOUD_CONTENT")
        ?? throw new InvalidOperationException("KIOSKCLOUD_CONTENT is not set: run the tests through .ci/run");

    public static string UpdatesFolder => Environment.GetEnvironmentVariable("KIOSKCLOUD_UPDATES")
        ?? throw new InvalidOperationException("KIOSKCLOUD_UPDATES is not set: run the tests through .ci/run");

    /// <summary>
    /// What a person does on the pairing page the dialog links to. Each approval names the next of
    /// the 20 kiosks in Data/cloud.json, so test runs never run out of free kiosks.
    /// </summary>
    public static async Task ApproveAsync(string userCode, bool deny = false)
    {
        var url = $"https://portal.kiosk-vendor.example/device/pair/{userCode}"
            + (deny ? "?deny=1" : $"?kioskId={2001 + Interlocked.Increment(ref _pairings) % 20}");
        (await Http.GetAsync(url)).EnsureSuccessStatusCode();
    }

    /// <summary>
    /// Pairs through the settings page's Pair command: the code it shows is approved once whenShown
    /// has run, and the pairing the view model saved is read back.
    /// </summary>
    public static async Task<PairingData> PairAsync(KioskService kioskService, Func<SettingsViewModel, Task>? whenShown = null)
    {
        UiDispatcherStandIn.Install();
        var viewModel = new SettingsViewModel(new ThemeSelectorService(TestProfile.NewSettings()), kioskService,
            new FilePickerService(), new UpdateService(NullLogger<UpdateService>.Instance));
        var shown = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var ended = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        viewModel.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(viewModel.UserCode) && viewModel.UserCode != string.Empty) shown.TrySetResult();
            if (e.PropertyName == nameof(viewModel.PairingStatusText)) ended.TrySetResult();
        };
        viewModel.PairDeviceCommand.Execute(null);
        await shown.Task.WaitAsync(TimeSpan.FromSeconds(30));
        if (whenShown != null) await whenShown(viewModel);
        await ApproveAsync(viewModel.UserCode);
        await ended.Task.WaitAsync(TimeSpan.FromSeconds(30));
        return viewModel.PairingStatusText == "Paired"
            ? (await kioskService.GetPairingDataAsync())!
            : throw new InvalidOperationException(viewModel.PairingDetailsText);
    }
}
