/*
 * Pairs this kiosk with a server through a device-code flow and shows the progress in a dialog.
 * The constructor starts StartPairingAsync without awaiting it. That method hashes machine details
 * into a fingerprint, asks the kiosk service for a device code, and shows the user code, a pairing
 * link and a QR code. It then waits on the service's token poll and saves the result as pairing
 * data. Each property setter calls Bindings.Update so the compiled bindings refresh. The primary
 * button cancels the token source shared with the poll.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;
using QRCoder;

namespace VelreRia.Views;

public sealed partial class PairingDialog : ContentDialog
{
    /// <summary>
    /// Resolved once in the constructor; handles the device-code request, token polling and saving
    /// the pairing.
    /// </summary>
    private readonly Contracts.Services.IKioskService _kioskService;
    /// <summary>
    /// Created at the start of each pairing attempt and cancelled by the primary button, which
    /// stops the token poll.
    /// </summary>
    private CancellationTokenSource? _pairingCancellationTokenSource;
    /// <summary>
    /// Captured on the UI thread so the QR image, built on a worker thread, can be created back on
    /// the UI thread.
    /// </summary>
    private DispatcherQueue _dispatcherQueue;
    private string _verificationUrl = string.Empty;
    private string _userCode = string.Empty;
    private string _statusText = "Initializing pairing...";
    private Microsoft.UI.Xaml.Media.SolidColorBrush _statusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Black);
    private BitmapImage? _qrCodeImage;
    private bool _isLoading = true;

    // HasUserCode and HasQrCode are computed from their own properties
    public bool HasUserCode => !string.IsNullOrEmpty(UserCode);
    /// <summary>
    /// Neither computed property has a setter of its own, so they stay current only because every
    /// setter below calls Bindings.Update, which re-evaluates all compiled bindings.
    /// </summary>
    public bool HasQrCode => QrCodeImage != null;

    // Properties for binding
    public string VerificationUrl
    {
        get => _verificationUrl;
        set { _verificationUrl = value; Bindings.Update(); }
    }

    public string UserCode
    {
        get => _userCode;
        set { _userCode = value; Bindings.Update(); }
    }

    public string StatusText
    {
        get => _statusText;
        set { _statusText = value; Bindings.Update(); }
    }

    public SolidColorBrush StatusColor
    {
        get => _statusColor;
        set { _statusColor = value; Bindings.Update(); }
    }

    public BitmapImage? QrCodeImage
    {
        get => _qrCodeImage;
        set { _qrCodeImage = value; Bindings.Update(); }
    }

    public bool IsLoading
    {
        get => _isLoading;
        set { _isLoading = value; Bindings.Update(); }
    }

    /// <summary>
    /// Pairing starts as soon as the dialog is built; the discarded task cannot fault unobserved
    /// because StartPairingAsync catches every exception into the status text.
    /// </summary>
    public PairingDialog()
    {
        InitializeComponent();
        _kioskService = App.GetService<Contracts.Services.IKioskService>();
        _dispatcherQueue = DispatcherQueue.GetForCurrentThread();

        // Start pairing process
        _ = StartPairingAsync();
    }

    private async Task StartPairingAsync()
    {
        try
        {
            _pairingCancellationTokenSource = new CancellationTokenSource();

            StatusText = "Requesting device code...";
            StatusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Black);
            IsLoading = true;

            // Generate hardware fingerprint
            string? hardwareFingerprint = GenerateHardwareFingerprint();

            // Request device code
            var deviceCodeResponse = await _kioskService.RequestDeviceCodeAsync(hardwareFingerprint);
            // A null response ends the attempt; the user has to reopen the dialog to try again,
            // since nothing here restarts pairing.
            if (deviceCodeResponse == null)
            {
                StatusText = "Failed to get device code. Please try again.";
                StatusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Red);
                IsLoading = false;
                return;
            }

            // Display user code and verification URL
            UserCode = deviceCodeResponse.UserCode;
            string fullUrl = "https://portal.kiosk-vendor.example/device/pair/" + deviceCodeResponse.UserCode;
            VerificationUrl = fullUrl;

            StatusText = "Waiting for approval...";
            StatusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Black);

            // Generate QR code
            await GenerateQrCodeAsync(fullUrl);
            // GenerateQrCodeAsync completes once the image work is queued to the UI thread, not
            // once it is shown, so the spinner can clear slightly before the QR code appears.
            IsLoading = false;

            // Poll for token
            var tokenResponse = await _kioskService.PollForTokenAsync(
                deviceCodeResponse.DeviceCode,
                deviceCodeResponse.Interval,
                deviceCodeResponse.ExpiresIn,
                _pairingCancellationTokenSource.Token
            );

            // A null response or an empty token counts as failure, which includes a poll stopped
            // by the cancel button.
            if (tokenResponse != null && !string.IsNullOrEmpty(tokenResponse.Token))
            {
                // If fields are empty, try to extract from JWT token claims
                string kioskId = tokenResponse.KioskId ?? string.Empty;
                string instanceId = tokenResponse.InstanceId ?? string.Empty;
                string? kioskName = tokenResponse.KioskName;
                string? instanceName = tokenResponse.InstanceName;
                int groupId = tokenResponse.GroupId ?? 0;

                // Decode JWT token to extract claims if fields are empty
                var claims = DecodeJwtClaims(tokenResponse.Token);
                // Values from the response always win; a claim is read only for a field still
                // empty (or a group id of 0). Three spellings are tried in order: camelCase,
                // PascalCase, snake_case.
                if (claims != null)
                {
                    if (string.IsNullOrEmpty(kioskId))
                    {
                        if (claims.TryGetValue("kioskId", out var value) || 
                            claims.TryGetValue("KioskId", out value) || 
                            claims.TryGetValue("kiosk_id", out value))
                        {
                            kioskId = value?.ToString() ?? string.Empty;
                        }
                    }

                    if (string.IsNullOrEmpty(instanceId))
                    {
                        if (claims.TryGetValue("instanceId", out var value) || 
                            claims.TryGetValue("InstanceId", out value) || 
                            claims.TryGetValue("instance_id", out value))
                        {
                            instanceId = value?.ToString() ?? string.Empty;
                        }
                    }

                    if (string.IsNullOrEmpty(kioskName))
                    {
                        if (claims.TryGetValue("kioskName", out var value) || 
                            claims.TryGetValue("KioskName", out value) || 
                            claims.TryGetValue("kiosk_name", out value))
                        {
                            kioskName = value?.ToString();
                        }
                    }

                    if (string.IsNullOrEmpty(instanceName))
                    {
                        if (claims.TryGetValue("instanceName", out var value) || 
                            claims.TryGetValue("InstanceName", out value) || 
                            claims.TryGetValue("instance_name", out value))
                        {
                            instanceName = value?.ToString();
                        }
                    }

                    if (groupId == 0)
                    {
                        if (claims.TryGetValue("groupId", out var value) || 
                            claims.TryGetValue("GroupId", out value) || 
                            claims.TryGetValue("group_id", out value))
                        {
                            // Claim values are parsed from their string form, so both a JSON
                            // number 7 and a JSON string "7" give 7; anything unparsable leaves
                            // groupId at 0.
                            if (int.TryParse(value?.ToString(), out int groupIdValue))
                            {
                                groupId = groupIdValue;
                            }
                        }
                    }
                }

                // Fallback to machine name if kiosk name is still empty
                string? finalKioskName = kioskName;
                if (string.IsNullOrEmpty(finalKioskName))
                {
                    // For example, kioskId "42" with no name gives "Kiosk 42"; with no id either,
                    // the machine name is used.
                    finalKioskName = !string.IsNullOrEmpty(kioskId)
                        ? $"Kiosk {kioskId}"
                        : Environment.MachineName;
                }

                // Save pairing data
                var pairingData = new Models.PairingData
                {
                    AccessToken = tokenResponse.Token,
                    RefreshToken = tokenResponse.RefreshToken,
                    TokenExpiration = tokenResponse.Expiration,
                    HardwareFingerprint = hardwareFingerprint,
                    KioskInfo = new Models.KioskInfo
                    {
                        KioskId = kioskId ?? string.Empty,
                        Name = finalKioskName,
                        Location = "Unknown",
                        Version = "1.0.0",
                        Description = instanceName ?? string.Empty
                    },
                    PairedDate = DateTime.UtcNow,
                    InstanceId = instanceId ?? string.Empty,
                    GroupId = groupId,
                    IsValid = true
                };

                await _kioskService.SavePairingDataAsync(pairingData);

                StatusText = "Device paired successfully!";
                StatusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Green);

                // Waits on the UI thread without blocking it, so the green message stays visible
                // for about a second before the dialog closes itself.
                await Task.Delay(1000); // Show success message briefly
                Hide();
            }
            else
            {
                StatusText = "Pairing failed or was cancelled.";
                StatusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Red);
            }
        }
        catch (Exception ex)
        {
            StatusText = $"Error: {ex.Message}";
            StatusColor = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Red);
            IsLoading = false;
        }
    }

    /// <summary>
    /// Joins processor count, machine name and OS version string with dashes and hashes them with
    /// SHA-256. The 32-byte hash becomes a 44-character Base64 string. Any change to those three
    /// values, such as an OS update that alters the version string, yields a different fingerprint.
    /// </summary>
    private string GenerateHardwareFingerprint()
    {
        // Generate a fingerprint based on hardware info
        var processorCount = Environment.ProcessorCount.ToString();
        var machineName = Environment.MachineName;
        var osVersion = Environment.OSVersion.ToString();
        var fingerprintData = $"{processorCount}-{machineName}-{osVersion}";

        using (var sha256 = System.Security.Cryptography.SHA256.Create())
        {
            var hash = sha256.ComputeHash(System.Text.Encoding.UTF8.GetBytes(fingerprintData));
            return Convert.ToBase64String(hash);
        }
    }

    private async Task GenerateQrCodeAsync(string fullUrl)
    {
        try
        {
            // Generate QR code in background
            await Task.Run(() =>
            {
                using (var qrGenerator = new QRCodeGenerator())
                {
                    // Error correction level Q lets the code still scan with roughly a quarter of
                    // it damaged or covered.
                    var qrCodeData = qrGenerator.CreateQrCode(fullUrl, QRCodeGenerator.ECCLevel.Q);
                    // PngByteQRCode gives the PNG that QRCode drew through System.Drawing, on every platform.
                    using (var qrCode = new PngByteQRCode(qrCodeData))
                    {
                                // 20 is the pixel size of each QR module, so a larger code gives a
                                // proportionally larger PNG.
                                byte[] pngBytes = qrCode.GetGraphic(20);

                                // Create BitmapImage on UI thread
                                _dispatcherQueue.TryEnqueue(DispatcherQueuePriority.Normal, () =>
                                {
                                    try
                                    {
                                        var bitmapImage = new BitmapImage();
                                        using (var stream = new Windows.Storage.Streams.InMemoryRandomAccessStream())
                                        {
                                            var writer = stream.AsStreamForWrite();
                                            writer.Write(pngBytes, 0, pngBytes.Length);
                                            // The wrapper buffers writes, so flush them into the stream.
                                            writer.Flush();
                                            // Rewinds to the start so SetSource reads the whole
                                            // PNG rather than starting at the end of what was just
                                            // written.
                                            stream.Seek(0);

                                            bitmapImage.SetSource(stream);
                                        }

                                        // Setting the property refreshes bindings, which makes
                                        // HasQrCode true and shows the image.
                                        QrCodeImage = bitmapImage;
                                    }
                                    catch (Exception)
                                    {
                                        // If conversion fails, simply don't display the QR code
                                    }
                                });
                    }
                }
            });
        }
        catch (Exception)
        {
            // If QR code generation fails, the dialog will still work but without QR code
        }
    }

    /// <summary>
    /// Only cancels the poll; StartPairingAsync then reports failure whether the service returns
    /// null or throws on cancellation.
    /// </summary>
    private void ContentDialog_PrimaryButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        _pairingCancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// Opens the pairing link in the default browser; nothing happens until StartPairingAsync has
    /// set the URL.
    /// </summary>
    private async void VerificationUrl_Click(Microsoft.UI.Xaml.Documents.Hyperlink sender, Microsoft.UI.Xaml.Documents.HyperlinkClickEventArgs args)
    {
        if (!string.IsNullOrEmpty(VerificationUrl))
        {
            await Windows.System.Launcher.LaunchUriAsync(new Uri(VerificationUrl));
        }
    }

    /// <summary>
    /// Reads the payload of a three-segment token as a JSON object and returns null on any
    /// malformed input. The signature segment is not read.
    /// </summary>
    private Dictionary<string, object?>? DecodeJwtClaims(string token)
    {
        try
        {
            var parts = token.Split('.');
            if (parts.Length != 3)
                return null;

            // Decode the payload (second part)
            var payload = parts[1].Replace('-', '+').Replace('_', '/');

            // Add padding if needed
            var padding = 4 - payload.Length % 4;
            // A payload of length 10 gives padding 2 and gets "=="; a length of 12 gives 4 and is
            // left unpadded.
            if (padding != 4)
                payload += new string('=', padding);

            var bytes = Convert.FromBase64String(payload);
            var json = System.Text.Encoding.UTF8.GetString(bytes);
            // Each value comes back as a JsonElement, whose ToString gives the raw text that the
            // claim lookups above parse.
            return System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, object?>>(json);
        }
        catch
        {
            // Any decoding failure, such as invalid Base64 or JSON that is not an object, makes
            // the caller skip the claim fallback entirely.
            return null;
        }
    }
}
