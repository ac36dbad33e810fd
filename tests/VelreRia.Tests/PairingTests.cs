using VelreRia.Models;
using VelreRia.Services;

namespace VelreRia.Tests;

public class PairingTests
{
    [Fact]
    public async Task DeviceCodeIsPendingUntilApprovedThenThePairingIsStored()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        // Clears any pairing left by earlier tests so that IsPairedAsync starts out false.
        await kioskService.ClearCorruptedPairingDataAsync();

        await CloudStandIn.PairAsync(kioskService, async viewModel =>
        {
            // Three of the stand-in's one-second polls go by unanswered.
            await Task.Delay(TimeSpan.FromSeconds(3));
            Assert.True(viewModel.IsPairingInProgress);
            Assert.False(await kioskService.IsPairedAsync());
        });

        Assert.True(await kioskService.IsPairedAsync());
        // A new KioskService reads the pairing back, so it must have been persisted.
        var stored = await new KioskService(TestProfile.NewSettings()).GetPairingDataAsync();
        Assert.Equal("1001", stored!.InstanceId);
        Assert.Equal(10, stored.GroupId);
        Assert.False(string.IsNullOrEmpty(stored.RefreshToken));
        Assert.StartsWith("20", stored.KioskInfo.KioskId);
    }

    [Fact]
    public async Task DeniedCodeEndsThePollWithoutAToken()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var code = await kioskService.RequestDeviceCodeAsync("test-fingerprint");
        // The poll starts before the denial so it sees it mid-wait. WaitAsync fails the test if
        // the poll has not ended within 30 seconds.
        var poll = kioskService.PollForTokenAsync(code!.DeviceCode, code.Interval, code.ExpiresIn, CancellationToken.None);

        await CloudStandIn.ApproveAsync(code.UserCode, deny: true);

        Assert.Null(await poll.WaitAsync(TimeSpan.FromSeconds(30)));
    }

    [Fact]
    public async Task ExpiredAccessTokenIsRenewedWithTheRefreshToken()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var pairing = await CloudStandIn.PairAsync(kioskService);
        // An expiration one minute in the past forces a refresh on the next token request.
        pairing.TokenExpiration = DateTime.UtcNow.AddMinutes(-1);
        await kioskService.SavePairingDataAsync(pairing);

        var token = await LanrimexApiClient.GetApiTokenAsync(kioskService);

        Assert.False(string.IsNullOrEmpty(token));
        var stored = await kioskService.GetPairingDataAsync();
        Assert.Equal(token, stored!.AccessToken);
        // The refresh also replaces the refresh token.
        Assert.NotEqual(pairing.RefreshToken, stored.RefreshToken);
        Assert.False(stored.IsTokenExpired);
        Assert.True(await kioskService.IsPairedAsync());
    }

    [Fact]
    public async Task RefreshRefusedWith401MarksThePairingInvalid()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        var pairing = await CloudStandIn.PairAsync(kioskService);
        pairing.TokenExpiration = DateTime.UtcNow.AddMinutes(-1);
        // The altered refresh token is refused with 401. IsPairedAsync then reports false and the
        // stored pairing is marked invalid.
        pairing.RefreshToken = "revoked-" + pairing.RefreshToken;
        await kioskService.SavePairingDataAsync(pairing);

        Assert.False(await kioskService.IsPairedAsync());

        var stored = await kioskService.GetPairingDataAsync();
        Assert.False(stored!.IsValid);
    }

    [Fact]
    public async Task UnpairClearsTheLocalPairingEvenWhenTheServerUnpairThrows()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        // A legacy pairing goes through the server unpair, whose token lookup throws here: no App host runs.
        await kioskService.SavePairingDataAsync(new PairingData { AccessToken = "token", PairingLicense = "licence", IsValid = true });

        // Must return without throwing and leave no local pairing.
        await kioskService.UnpairKioskAsync();

        Assert.Null(await kioskService.GetPairingDataAsync());
    }
}
