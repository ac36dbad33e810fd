using VelreRia.Models;
using VelreRia.Services;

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

    /// <summary>Pairs the way PairingDialog does, approving the code at once.</summary>
    public static async Task<PairingData> PairAsync(KioskService kioskService)
    {
        var code = await kioskService.RequestDeviceCodeAsync("test-fingerprint")
            ?? throw new InvalidOperationException("no device code");
        var poll = kioskService.PollForTokenAsync(code.DeviceCode, code.Interval, code.ExpiresIn, CancellationToken.None);
        await ApproveAsync(code.UserCode);
        var token = await poll ?? throw new InvalidOperationException("no token");
        var pairing = new PairingData
        {
            AccessToken = token.Token,
            RefreshToken = token.RefreshToken,
            TokenExpiration = token.Expiration,
            KioskInfo = new KioskInfo { KioskId = token.KioskId!, Name = token.KioskName! },
            InstanceId = token.InstanceId!,
            GroupId = token.GroupId ?? 0,
            IsValid = true
        };
        await kioskService.SavePairingDataAsync(pairing);
        return pairing;
    }
}
