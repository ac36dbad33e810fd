using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Extensions.Logging.Abstractions;
using VelreRia.Activation;
using VelreRia.Helpers;
using VelreRia.Models;
using VelreRia.Services;
using VelreRia.ViewModels;

namespace VelreRia.Tests;

/// <summary>
/// The Settings page's jobs, driven through SettingsViewModel as the page drives it: the page calls
/// InitializeAsync when shown and its bindings set the view model's properties. The start page the
/// saved mode leads to and the IoT Hub "Test connection" go through the program's own handler and service.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// Runs once, before any test here builds a SettingsViewModel, because the view model needs the
    /// dispatcher hooks already in place.
    /// </summary>
    static SettingsTests() => UiDispatcherStandIn.Install();

    /// <summary>
    /// Saves `stored` first, then initializes the view model on that same service, as the page does
    /// when shown. The service is returned so a test can wait for its next save.
    /// </summary>
    private static async Task<(KioskService Service, SettingsViewModel ViewModel)> OpenSettingsAsync(KioskSettings stored)
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        await kioskService.SaveKioskSettingsAsync(stored);
        var viewModel = new SettingsViewModel(
            new ThemeSelectorService(TestProfile.NewSettings()),
            kioskService,
            new FilePickerService(),
            new UpdateService(NullLogger<UpdateService>.Instance));
        await viewModel.InitializeAsync();
        return (kioskService, viewModel);
    }

    private static Task<KioskSettings> NextSaveAsync(KioskService kioskService)
    {
        // RunContinuationsAsynchronously keeps the awaiting test from resuming inline on whichever
        // thread raises SettingsUpdated.
        var saved = new TaskCompletionSource<KioskSettings>(TaskCreationOptions.RunContinuationsAsynchronously);
        // TrySetResult because later saves raise the event again and only the first counts.
        // Callers must subscribe before making the edit, or a quick save is missed.
        kioskService.SettingsUpdated += (_, settings) => saved.TrySetResult(settings);
        // A save that never comes fails with a TimeoutException after 10 seconds instead of
        // hanging the run.
        return saved.Task.WaitAsync(TimeSpan.FromSeconds(10));
    }

    /// <summary>
    /// A new service on a new settings object, so the value read back does not come from the
    /// instance the view model holds.
    /// </summary>
    private static Task<KioskSettings> ReadStoredAsync() => new KioskService(TestProfile.NewSettings()).GetKioskSettingsAsync();

    [Fact]
    public async Task AnEditedSectionIsFilledFromTheStoredSettingsAndSavedAtOnce()
    {
        var stored = new KioskSettings();
        stored.NightMode.StartTime = new TimeSpan(21, 30, 0);
        stored.MediaPlayer.DefaultVolume = 40;
        var (kioskService, viewModel) = await OpenSettingsAsync(stored);
        Assert.Equal(new TimeSpan(21, 30, 0), viewModel.NightModeSettings.StartTime);
        Assert.Equal(40, viewModel.MediaPlayerSettings.DefaultVolume);

        var saved = NextSaveAsync(kioskService);
        viewModel.NightModeSettings.StartTime = new TimeSpan(23, 15, 0);
        await saved;

        var readBack = await ReadStoredAsync();
        Assert.Equal(new TimeSpan(23, 15, 0), readBack.NightMode.StartTime);
        // The volume was not edited; it must survive a save made from another section.
        Assert.Equal(40, readBack.MediaPlayer.DefaultVolume);
    }

    /// <summary>
    /// Each row picks a format different from the stored one, so checking the radio is a real
    /// change and raises a save.
    /// </summary>
    [Theory]
    [InlineData(TimeFormat.Hour24, TimeFormat.Disabled)]
    [InlineData(TimeFormat.Disabled, TimeFormat.Hour12)]
    [InlineData(TimeFormat.Hour12, TimeFormat.Hour24)]
    public async Task TheClockRadiosShowTheStoredTimeFormatAndACheckedRadioSavesItsOwn(TimeFormat storedFormat, TimeFormat chosenFormat)
    {
        var stored = new KioskSettings();
        stored.Desktop.TimeFormat = storedFormat;
        var (kioskService, viewModel) = await OpenSettingsAsync(stored);
        // After loading, exactly one radio is checked: the one for the stored format.
        Assert.Equal(
            (storedFormat == TimeFormat.Disabled, storedFormat == TimeFormat.Hour12, storedFormat == TimeFormat.Hour24),
            (viewModel.IsTimeDisabled, viewModel.IsTimeHour12, viewModel.IsTimeHour24));

        var saved = NextSaveAsync(kioskService);
        switch (chosenFormat)
        {
            case TimeFormat.Disabled: viewModel.IsTimeDisabled = true; break;
            case TimeFormat.Hour12: viewModel.IsTimeHour12 = true; break;
            case TimeFormat.Hour24: viewModel.IsTimeHour24 = true; break;
        }
        await saved;

        // Checking one radio must clear the other two.
        Assert.Equal(
            (chosenFormat == TimeFormat.Disabled, chosenFormat == TimeFormat.Hour12, chosenFormat == TimeFormat.Hour24),
            (viewModel.IsTimeDisabled, viewModel.IsTimeHour12, viewModel.IsTimeHour24));
        Assert.Equal(chosenFormat, (await ReadStoredAsync()).Desktop.TimeFormat);
    }

    [Fact]
    public async Task StartOnBootSavesEvenWhereTheRunKeyCannotBeWritten()
    {
        var (kioskService, viewModel) = await OpenSettingsAsync(new KioskSettings());

        var saved = NextSaveAsync(kioskService);
        viewModel.StartOnBoot = true;
        await saved;

        // Only the stored flag is checked, so the save has to happen whether or not the run key
        // could be written.
        Assert.True((await ReadStoredAsync()).StartOnBoot);
    }

    [Fact]
    public async Task ARadioCheckedThroughTheEnumConverterSavesTheKioskMode()
    {
        var (kioskService, viewModel) = await OpenSettingsAsync(new KioskSettings());
        // Its parameter is the enum member's name as a string; "MixedDesktop" here.
        var converter = new GenericEnumToBooleanConverter();
        // x:Bind on Uno hands ConvertBack no target type; the binding converts what comes back.
        var saved = NextSaveAsync(kioskService);
        viewModel.KioskMode = (KioskMode)Microsoft.UI.Xaml.Markup.XamlBindingHelper.ConvertValue(
            typeof(KioskMode), converter.ConvertBack(true, null!, "MixedDesktop", string.Empty));
        await saved;

        Assert.Equal(KioskMode.MixedDesktop, (await ReadStoredAsync()).Mode);
    }

    [Theory]
    [InlineData(KioskMode.WebBrowser, typeof(KioskWebViewModel))]
    [InlineData(KioskMode.MixedDesktop, typeof(KioskDesktopViewModel))]
    [InlineData(KioskMode.MediaPlayer, typeof(KioskMediaViewModel))]
    public async Task AKioskStartOpensThePageTheSavedModeNames(KioskMode mode, Type pageViewModel)
    {
        // Saved through one service and read by the handler through another, so the mode comes
        // from stored settings.
        await new KioskService(TestProfile.NewSettings()).SaveKioskSettingsAsync(new KioskSettings { Mode = mode });
        var navigation = new SamplePagesTests.RecordingNavigationService();
        var handler = new DefaultActivationHandler(navigation, new KioskService(TestProfile.NewSettings()));
        // The host makes the launch arguments; their constructor is internal.
        var launch = (Microsoft.UI.Xaml.LaunchActivatedEventArgs)Activator.CreateInstance(typeof(Microsoft.UI.Xaml.LaunchActivatedEventArgs),
            BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { Windows.ApplicationModel.Activation.ActivationKind.Launch, string.Empty }, null)!;

        // A plain Launch with empty arguments must be accepted.
        Assert.True(handler.CanHandle(launch));
        await handler.HandleAsync(launch);

        // The page key is the full name of the page's view model type.
        Assert.Equal(pageViewModel.FullName, navigation.PageKey);
    }

    /// <summary>Settings' "Test connection": the saved connection string, then initialize, connect and test.</summary>
    [Fact]
    public async Task TheIoTHubConnectsWithTheSavedConnectionStringAndRefusesAWrongKey()
    {
        var kioskService = new KioskService(TestProfile.NewSettings());
        await CloudStandIn.PairAsync(kioskService);
        async Task<bool> TestConnectionAsync(string key)
        {
            // Reads the current settings so whatever pairing stored is kept and only the
            // connection string changes.
            var settings = await kioskService.GetKioskSettingsAsync();
            settings.IoT.ConnectionString = $"HostName=kiosk-hub.example;SharedAccessKeyName=iothubowner;SharedAccessKey={key}";
            await kioskService.SaveKioskSettingsAsync(settings);
            // A new IoTService per attempt, so the second attempt does not reuse the first's
            // connection.
            var iotService = new IoTService(kioskService);
            // && stops at the first step that returns false.
            return await iotService.InitializeAsync() && await iotService.ConnectAsync() && await iotService.TestConnectionAsync();
        }

        Assert.True(await TestConnectionAsync("vs8RU3fUloeSHxZz2KAzW1I6eCR7ULYGaapiq4bvCEY="));
        // A well-formed base64 key that is not the accepted one must make a step return false
        // rather than throw.
        Assert.False(await TestConnectionAsync(Convert.ToBase64String(new byte[32])));
    }
}

/// <summary>
/// The view model builds brushes and reads the UI dispatcher, which Uno allows only once a host has
/// set its dispatcher hooks. This sets them as a host would: every thread counts as the UI thread
/// and queued work runs on the thread pool.
/// </summary>
internal static class UiDispatcherStandIn
{
    public static void Install()
    {
        // throwOnError makes a missing internal type fail here, not as a null reference further
        // on.
        var nativeDispatcher = typeof(Microsoft.UI.Dispatching.DispatcherQueue).Assembly
            .GetType("Uno.UI.Dispatching.NativeDispatcher", throwOnError: true)!;
        const BindingFlags hook = BindingFlags.Static | BindingFlags.NonPublic;

        // Every thread reports UI access, so code that checks for the UI thread runs inline on
        // test threads.
        nativeDispatcher.GetField("HasThreadAccessOverride", hook)!.SetValue(null, new Func<bool>(() => true));

        // Action<Action, NativeDispatcherPriority>; the priority type is internal, so the delegate is built.
        var dispatchOverride = nativeDispatcher.GetField("DispatchOverride", hook)!;
        var work = Expression.Parameter(typeof(Action));
        // The priority type cannot be named, so it is taken from the field's own delegate type.
        var priority = Expression.Parameter(dispatchOverride.FieldType.GetGenericArguments()[1]);
        // Queued work runs after the caller returns; tests wait on SettingsUpdated rather than
        // assume completion.
        Action<Action> runOnPool = action => ThreadPool.QueueUserWorkItem(_ => action());
        // The priority is accepted and ignored; all work is queued the same way.
        dispatchOverride.SetValue(null, Expression.Lambda(
            dispatchOverride.FieldType,
            Expression.Invoke(Expression.Constant(runOnPool), work),
            work,
            priority).Compile());
    }
}
