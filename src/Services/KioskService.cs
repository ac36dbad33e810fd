using VelreRia.Contracts.Services;
using VelreRia.Core.Helpers;
using VelreRia.Models;
using System.Net.Http.Headers;
using System.Text.Json;

namespace VelreRia.Services;

public partial class KioskService : IKioskService
{
    private readonly ILocalSettingsService _localSettingsService;
    
    private const string KioskSettingsKey = "KioskSettings";
    private const string ManagerModeKey = "ManagerMode";
    private const string PairingDataKey = "PairingData";

    public event EventHandler<bool>? ContentSyncCompleted;
    public event EventHandler? ContentSyncStarted;
    public event EventHandler<KioskSettings>? SettingsUpdated;

    public KioskService(ILocalSettingsService localSettingsService)
    {
        _localSettingsService = localSettingsService;
    }

    public async Task<KioskSettings> GetKioskSettingsAsync()
    {
        var settings = await _localSettingsService.ReadSettingAsync<KioskSettings>(KioskSettingsKey);
        return settings ?? new KioskSettings();
    }

    public async Task SaveKioskSettingsAsync(KioskSettings settings)
    {
        await _localSettingsService.SaveSettingAsync(KioskSettingsKey, settings);
        
        // Fire settings updated event to notify other components (like startup sync service)
        SettingsUpdated?.Invoke(this, settings);
    }

    public async Task<bool> IsManagerModeAsync()
    {
        // Check if the application was started with manager mode parameter
        var args = Environment.GetCommandLineArgs();
        if (args.Length > 1)
        {
            var arg = args[1].ToLower();
            if (arg == "--manager")
            {
                return true;
            }
            else if (arg == "--kiosk")
            {
                return false;
            }
        }
        
        // If no parameter is provided, default to kiosk mode
        return false;
    }

    public async Task SetManagerModeAsync(bool isManager)
    {
        await _localSettingsService.SaveSettingAsync(ManagerModeKey, isManager);
    }

    // OAuth Device Code Flow: Request a device code from the backend
    public async Task<DeviceCodeResponse?> RequestDeviceCodeAsync(string hardwareFingerprint)
    {
        try
        {
            var request = new DeviceCodeRequest
            {
                HardwareFingerprint = hardwareFingerprint,
                ComputerName = Environment.MachineName,
                OperatingSystem = Environment.OSVersion.ToString()
            };

            var url = "https://api.kioskcloud.example/v1/account/device/authorize";
            
            return await LanrimexApiClient.PostAsync<DeviceCodeResponse>(
                url,
                authenticationHeaderValue: null, // Anonymous endpoint
                content: request,
                LanrimexApiClient.PostContentTypeEnum.Json);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    // OAuth Device Code Flow: Poll for token until authorization is complete
    public async Task<TokenResponse?> PollForTokenAsync(string deviceCode, int intervalSeconds, int expiresInSeconds, CancellationToken cancellationToken)
    {
        try
        {
            // Make sure the interval is at least 1 second
            var safeInterval = Math.Max(1, intervalSeconds);
            // Allows ten extra polls beyond the expiry window. Example: with a 600-second expiry
            // and a 5-second interval the limit is 600 / 5 + 10 = 130 attempts. The elapsed-time
            // check below still ends polling at expiry.
            var maxAttempts = expiresInSeconds / safeInterval + 10; // Add buffer
            
            // A zero or negative expiry with a small interval can leave this at zero or below. In
            // that case polling never starts.
            if (maxAttempts <= 0)
            {
                return null;
            }
            
            // Check if cancellation was requested before starting
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }
            
            var attempts = 0;
            var startTime = DateTime.UtcNow;
            var isFirstRequest = true;

            // The loop ends when the attempt budget runs out, when cancellation is requested, or
            // when the elapsed time reaches expiresInSeconds, whichever comes first. Success and
            // the terminal error codes return from inside the loop.
            while (attempts < maxAttempts && !cancellationToken.IsCancellationRequested)
            {
                // Check if we've exceeded the maximum time
                var elapsedSeconds = (DateTime.UtcNow - startTime).TotalSeconds;
                // This measures wall-clock time from the start of polling. The delays and the
                // request round-trips both count toward the expiry.
                if (elapsedSeconds >= expiresInSeconds)
                {
                    return null;
                }

                // Don't wait before the first attempt - the backend needs time to process
                if (!isFirstRequest)
                {
                    try
                    {
                        // The interval is converted to milliseconds, so 5 seconds gives a 5000 ms
                        // wait. The token lets cancellation interrupt the wait rather than finish
                        // it.
                        await Task.Delay(safeInterval * 1000, cancellationToken);
                        
                        // Check if we were cancelled during the delay
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return null;
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        return null;
                    }
                }
                
                // Only the first request skips the delay. Every later attempt, including those
                // that follow an empty body or a network error, waits a full interval first.
                isFirstRequest = false;

                try
                {
                    var request = new TokenRequest
                    {
                        GrantType = "device_code",
                        Code = deviceCode
                    };

                    var url = "https://api.kioskcloud.example/v1/account/token";
                    
                    // Use manual HTTP request to get the raw response
                    var rawResponse = await PostAsyncWithErrorHandling(url, request);
                    
                    // An empty body counts as one attempt and polling carries on.
                    if (string.IsNullOrWhiteSpace(rawResponse))
                    {
                        attempts++;
                        continue;
                    }

                    // Try to parse as success response first
                    try
                    {
                        // A pending or error body also deserializes into TokenResponse, with an
                        // empty Token, so a result without a token is read below as an error
                        // response.
                        var successResponse = JsonSerializer.Deserialize<TokenResponse>(rawResponse);
                        if (successResponse != null && !string.IsNullOrEmpty(successResponse.Token))
                        {
                            return successResponse;
                        }
                    }
                    catch (Exception parseEx)
                    {
                        // Ignore parsing error and try the error response
                    }

                    // Parse as error response
                    var errorResponse = JsonSerializer.Deserialize<TokenErrorResponse>(rawResponse);
                    
                    // Only "authorization_pending" keeps polling. "access_denied", "expired_token"
                    // and any other error code stop polling with null.
                    if (errorResponse != null)
                    {
                        if (errorResponse.Error == "authorization_pending")
                        {
                            attempts++;
                            continue;
                        }
                        else if (errorResponse.Error == "access_denied")
                        {
                            return null;
                        }
                        else if (errorResponse.Error == "expired_token")
                        {
                            return null;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // A body that deserializes to null as an error response is counted as an
                        // attempt and polling continues.
                        attempts++;
                    }
                }
                catch (TaskCanceledException)
                {
                    // Cancellation that surfaces from inside the HTTP call also ends polling with
                    // null.
                    return null;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a network or JSON error, uses up one attempt and
                    // polling continues.
                    attempts++;
                }
            }

            // Every way out of the loop returns null. Only a successful token response returns a
            // value.
            if (attempts >= maxAttempts)
            {
                return null;
            }
            else if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }
            else
            {
                return null;
            }
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    // Helper method to decode JWT claims
    private Dictionary<string, object?>? DecodeJwtClaims(string token)
    {
        try
        {
            // A JWT has three dot-separated parts: header, payload and signature. Only the payload
            // is decoded here, and the signature is not checked.
            var parts = token.Split('.');
            if (parts.Length != 3)
            {
                return null;
            }

            // Converts base64url characters to standard base64 so that Convert.FromBase64String
            // accepts them.
            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            // Add padding if needed for base64url decoding
            var padding = 4 - payload.Length % 4;
            if (padding != 4)
            {
                payload += new string('=', padding);
            }

            var bytes = Convert.FromBase64String(payload);
            var jsonString = System.Text.Encoding.UTF8.GetString(bytes);
            
            // Values come back as JsonElement, not as CLR primitives. That is why groupId is read
            // through JsonElement below.
            return JsonSerializer.Deserialize<Dictionary<string, object?>>(jsonString);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    // Helper method for POST requests with error handling
    private async Task<string?> PostAsyncWithErrorHandling(string url, object requestBody)
    {
        try
        {
            // Whatever the HTTP status, the response body is returned. The token poll depends on
            // reading error bodies such as authorization_pending from non-success responses.
            using var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            
            var json = System.Text.Json.JsonSerializer.Serialize(requestBody);
            
            request.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
            
            var response = await client.SendAsync(request);
            
            // Null is returned only when the request itself throws. An empty string can still come
            // back from a successful call.
            return await response.Content.ReadAsStringAsync();
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    // OAuth Device Code Flow: Complete pairing using device code
    public async Task<bool> PairKioskWithDeviceCodeAsync(string instanceId, string hardwareFingerprint, CancellationToken cancellationToken = default)
    {
        try
        {
            // Step 1: Request device code
            var deviceCodeResponse = await RequestDeviceCodeAsync(hardwareFingerprint);
            if (deviceCodeResponse == null)
            {
                return false;
            }

            // Step 2: Poll for token - pass the cancellation token
            var tokenResponse = await PollForTokenAsync(deviceCodeResponse.DeviceCode, deviceCodeResponse.Interval, deviceCodeResponse.ExpiresIn, cancellationToken);
            // A null result covers denial, expiry, cancellation and running out of attempts.
            // Nothing is saved in any of these cases.
            if (tokenResponse == null || string.IsNullOrEmpty(tokenResponse.Token))
            {
                return false;
            }

            // Step 3: Extract kiosk information from token response or decode JWT
            string? kioskId = tokenResponse.KioskId;
            string? instanceIdFromToken = tokenResponse.InstanceId;
            string? kioskName = tokenResponse.KioskName;
            string? instanceName = tokenResponse.InstanceName;
            // Zero means no group is known yet. The JWT claim is then tried, and sync later asks
            // the API for the current group.
            int groupId = tokenResponse.GroupId ?? 0;

            // If not found in direct properties, try decoding JWT token
            if (string.IsNullOrEmpty(kioskId) || string.IsNullOrEmpty(instanceIdFromToken))
            {
                var jwtClaims = DecodeJwtClaims(tokenResponse.Token);
                if (jwtClaims != null)
                {
                    if (string.IsNullOrEmpty(kioskId) && jwtClaims.TryGetValue("kioskId", out var kioskIdClaim))
                        kioskId = kioskIdClaim?.ToString() ?? string.Empty;
                    if (string.IsNullOrEmpty(instanceIdFromToken) && jwtClaims.TryGetValue("instanceId", out var instanceIdClaim))
                        instanceIdFromToken = instanceIdClaim?.ToString() ?? string.Empty;
                    if (string.IsNullOrEmpty(kioskName) && jwtClaims.TryGetValue("kioskName", out var kioskNameClaim))
                        kioskName = kioskNameClaim?.ToString();
                    if (string.IsNullOrEmpty(instanceName) && jwtClaims.TryGetValue("instanceName", out var instanceNameClaim))
                        instanceName = instanceNameClaim?.ToString();
                    // Only a numeric JSON value is accepted. A group id sent as a string is
                    // ignored and stays 0.
                    if (groupId == 0 && jwtClaims.TryGetValue("groupId", out var groupIdClaim) && groupIdClaim is JsonElement groupIdElement)
                    {
                        if (groupIdElement.ValueKind == JsonValueKind.Number)
                            groupId = groupIdElement.GetInt32();
                    }
                }
            }

            // Step 4: Create pairing data compatible with existing system
            var pairingData = new PairingData
            {
                // Store OAuth tokens for direct API usage (primary authentication method)
                AccessToken = tokenResponse.Token,
                RefreshToken = tokenResponse.RefreshToken,
                TokenExpiration = tokenResponse.Expiration,
                HardwareFingerprint = hardwareFingerprint,
                
                // Create kiosk info from extracted data
                KioskInfo = new KioskInfo
                {
                    KioskId = kioskId ?? string.Empty,
                    Name = kioskName ?? Environment.MachineName,
                    Location = "Unknown",
                    Version = "1.0.0",
                    Description = instanceName ?? $"VelreRia on {Environment.MachineName}"
                },
                
                // Set pairing state
                PairedDate = DateTime.UtcNow,
                InstanceId = instanceIdFromToken ?? instanceId ?? string.Empty,
                GroupId = groupId,
                IsValid = true
            };
            
            // Saving here makes the kiosk count as paired. IsPairedAsync reads this stored record.
            await SavePairingDataAsync(pairingData);
            
            return true;
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    [Obsolete("Use PairKioskWithDeviceCodeAsync instead")]
    public async Task<PairingResponse?> PairKioskAsync(string pairingCode, string instanceId, string hardwareFingerprint)
    {
        // This method is deprecated - kept for compatibility during transition
        return null;
    }

    [Obsolete("Use OAuth token refresh validation instead. Pairing is validated by attempting token refresh.")]
    public async Task<PairingStatusResponse?> CheckPairingStatusAsync(string pairingLicense, string hardwareFingerprint)
    {
        // OAuth refresh token validation:
        // - Only marks as invalid when refresh token returns exactly 401 Unauthorized
        // - Network errors, 500 errors, etc. keep the kiosk paired
        // - If we can't verify, we keep the current state (don't assume invalid due to network issues)
        
        try
        {
            var pairingData = await GetPairingDataAsync();  
            if (pairingData == null)
            {
                return null;
            }

            // OAuth Device Code Flow: Check OAuth tokens instead of legacy pairing license
            if (string.IsNullOrEmpty(pairingData.AccessToken))
            {
                return null;
            }

            // Validate token by attempting to refresh when needed
            bool isActive = false;
            
            // Only an expired access token triggers a refresh. An unexpired token is reported
            // using the stored IsValid flag without contacting the server.
            if (pairingData.IsTokenExpired)
            {
                if (!string.IsNullOrEmpty(pairingData.RefreshToken))
                {
                    // Try to refresh the token - this handles both 200 and 401 responses
                    var newApiToken = await LanrimexApiClient.GetApiTokenAsync(this);
                    isActive = !string.IsNullOrEmpty(newApiToken);
                    
                    
                    // LanrimexApiClient.GetApiTokenAsync already handles updating isValid when token refresh fails with 401
                    // Reload what it stored: the renewed token, invalid after a 401, or unchanged
                    // after a network or server error.
                    pairingData = await GetPairingDataAsync();
                }
                else
                {
                    pairingData.IsValid = false;
                    await SavePairingDataAsync(pairingData);
                }
            }
            else
            {
                // Token valid, trust stored isValid flag
                isActive = pairingData.IsValid;
            }

            // Create response with OAuth data
            return new PairingStatusResponse
            {
                IsPaired = pairingData.IsPaired,
                IsActive = isActive,
                KioskId = pairingData.KioskInfo.KioskId,
                KioskName = pairingData.KioskInfo.Name,
                InstanceId = pairingData.InstanceId,
                InstanceName = pairingData.KioskInfo.Description,
                GroupId = pairingData.GroupId,
                PairedAt = pairingData.PairedDate
            };
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    public async Task<PairingData?> GetPairingDataAsync()
    {
        // Don't update isValid here - let IsPairedAsync or CheckPairingStatusAsync handle token refresh
        // Just return the data as-is
        return await _localSettingsService.ReadSettingAsync<PairingData>(PairingDataKey);
    }

    public async Task SavePairingDataAsync(PairingData pairingData)
    {
        // The serialized result is discarded. Only the SaveSettingAsync call below persists the
        // data.
        await Json.StringifyAsync(pairingData);
        await _localSettingsService.SaveSettingAsync(PairingDataKey, pairingData);
    }

    
    public async Task<bool> IsPairedAsync()
    {
        var pairingData = await GetPairingDataAsync();
        if (pairingData == null)
        {
            return false;
        }
        
        // If token is expired, try to refresh it (requires internet connection)
        if (pairingData.IsTokenExpired && !string.IsNullOrEmpty(pairingData.RefreshToken))
        {
            // Attempt to refresh token
            var apiToken = await Services.LanrimexApiClient.GetApiTokenAsync(this);
            if (!string.IsNullOrEmpty(apiToken))
            {
                // Reload pairing data after refresh
                pairingData = await GetPairingDataAsync();
                if (pairingData == null)
                {
                    return false;
                }
            }
            else
            {
                // Refresh failed (likely 401 Unauthorized - Refresh Token expired)
                // Reload updated pairing data to check if API marked it as invalid
                pairingData = await GetPairingDataAsync();
                // When a refresh fails, pairing is reported as lost only if the stored record now
                // says invalid. Otherwise the stored state is kept, so a refresh that failed
                // without marking the record invalid still reports paired.
                if (pairingData != null && !pairingData.IsValid)
                {
                    return false;
                }
                // If pairingData is still valid, trust the stored isValid state
            }
        }
        
        // Check if valid (after potential refresh)
        return pairingData.IsPaired;
    }

    public async Task UnpairKioskAsync()
    {
        
        try
        {
            // First try to unpair from server
            
            var pairingData = await GetPairingDataAsync();
            // The server unpair call is made only when a PairingLicense is stored. Records created
            // through device-code pairing are cleared locally without notifying the server.
            if (pairingData != null && !string.IsNullOrEmpty(pairingData.PairingLicense))
            {
                
                // Use Lanrimex API to unpair from server
                var token = await LanrimexApiClient.GetApiTokenAsync(null); // Get API token or OAuth token
                if (!string.IsNullOrEmpty(token))
                {
                    var unpairUrl = $"https://api.kioskcloud.example/v1/instances/{pairingData.InstanceId}/kiosks/pairing/unpair";
                    var unpairAuthHeader = new AuthenticationHeaderValue("Bearer", token);
                    var unpairBody = new { pairingLicense = pairingData.PairingLicense };
                    
                    await LanrimexApiClient.PostAsync(
                        unpairUrl,
                        unpairAuthHeader,
                        unpairBody,
                        LanrimexApiClient.PostContentTypeEnum.Json);
                }
            }
        }
        catch (Exception ex)
        {
            // Continue with local unpairing even if server unpair fails
        }

        // Then clear local data
        await _localSettingsService.SaveSettingAsync<PairingData>(PairingDataKey, null!);
    }
    
    public async Task ClearCorruptedPairingDataAsync()
    {
        await _localSettingsService.SaveSettingAsync<PairingData>(PairingDataKey, null!);
    }
    
    public async Task DebugLocalSettingsContentAsync()
    {
        try
        {
            var allSettings = await _localSettingsService.ReadSettingAsync<Dictionary<string, object>>("__ALL_SETTINGS__");
            
            // Check pairing data specifically
            var pairingData = await _localSettingsService.ReadSettingAsync<PairingData>(PairingDataKey);
        }
        catch (Exception ex)
        {
        }
    }
    #region Synchronization Methods
    
    
    private async Task<bool> SyncAppsFromDatabaseAsync()
    {
        try
        {
            // Step 1: Download Database from API (same process as content sync)
            var settings = await GetKioskSettingsAsync();
            var pairingData = await GetPairingDataAsync();
            
            if (pairingData == null)
            {
                return false;
            }
            
            // The database is downloaded to a separate temp file so that the local Apps table is
            // only touched once the download has succeeded.
            string? tempDbPath = await DownloadDatabaseToTempAsync();
            
            if (string.IsNullOrEmpty(tempDbPath))
            {
                return false;
            }
            
            // Now proceed with the original sync logic using the temp database
            bool result = await SyncAppsTableAsync(tempDbPath);
            
            // Clean up temp file
            try
            {
                if (File.Exists(tempDbPath))
                {
                    File.Delete(tempDbPath);
                }
            }
            catch (Exception ex) 
            {
                // Silent cleanup
            }
            
            return result;
        }
        catch (Exception ex)
        {
            return false;
        }
    }
    
    private async Task<string?> DownloadDatabaseToTempAsync()
    {
        try
        {
            var settings = await GetKioskSettingsAsync();
            var pairingData = await GetPairingDataAsync();
            var instanceId = pairingData?.InstanceId ?? string.Empty;
            var kioskId = pairingData?.KioskInfo?.KioskId ?? string.Empty;
            // Get current group ID from API (more reliable than stored pairing data)
            var groupId = await GetCurrentGroupIdFromApiAsync(instanceId, kioskId, pairingData?.AccessToken ?? string.Empty);
            // A result of zero or less means the API lookup failed or returned nothing. The stored
            // group id is used in that case, and unlike the other sync paths a missing group is
            // not rejected here.
            if (groupId <= 0)
            {
                // Fallback to stored pairing data if API call fails
                groupId = pairingData?.GroupId ?? 0;
            }
            else if (pairingData != null && groupId != pairingData.GroupId)
            {
                // Update pairing data with new group ID if API returned a different value
                pairingData.GroupId = groupId;
                await SavePairingDataAsync(pairingData);
            }
            
            // Construct Database URL
            var databaseUrl = $"{settings.ContentSync.BlobStorageBaseUrl}/{instanceId}/{groupId}/Database/velreria.db";

            // Download Database to temporary location
            var tempPath = Path.GetTempFileName();
            File.Delete(tempPath);
            tempPath = Path.ChangeExtension(tempPath, ".db"); 
            
            using var httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromMinutes(2);
            
            var response = await httpClient.GetAsync(databaseUrl);
            if (response.IsSuccessStatusCode)
            {
                // The whole database is held in memory before being written. The 2-minute timeout
                // covers the full download.
                var content = await response.Content.ReadAsByteArrayAsync();
                await File.WriteAllBytesAsync(tempPath, content);
                
                return tempPath;
            }
            else
            {
                return null;
            }
        }
        catch (Exception ex)
        {
            return null;
        }
    }
    
    private async Task<bool> SyncAppsTableAsync(string tempDbPath)
    {
        try
        {
            // Get the same database path that ProfileService uses
            var baseFolder = await ProfileService.GetBaseFolderAsync();
            var databaseFolder = await baseFolder.CreateFolderAsync("Database", Windows.Storage.CreationCollisionOption.OpenIfExists);
            var databaseFile = await databaseFolder.CreateFileAsync("VelreRia.db", Windows.Storage.CreationCollisionOption.OpenIfExists);
            var dbPath = databaseFile.Path;
            
            // Read Apps table from the downloaded database
            var appsData = new List<AppTile>();
            
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={tempDbPath}"))
            {
                await connection.OpenAsync();
                
                // Check if Apps table exists in the downloaded database
                var checkTableCommand = connection.CreateCommand();
                checkTableCommand.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name='Apps'";
                var appsTableExists = await checkTableCommand.ExecuteScalarAsync();
                
                // A downloaded database with no Apps table leaves the local Apps table untouched
                // and counts as success.
                if (appsTableExists == null)
                {
                    return true; // Not an error, just no apps to sync
                }
                
                // Read from the downloaded Apps table
                var readCommand = connection.CreateCommand();
                // Only active apps are copied, in display order. Inactive apps are therefore
                // removed locally by the delete below.
                readCommand.CommandText = "SELECT Id, Name, Type, TileSize, TileBackground, TileIcon, Command, DisplayOrder, IsActive, CreatedAt, UpdatedAt FROM Apps WHERE IsActive = 1 ORDER BY DisplayOrder";
                
                    
                using (var reader = await readCommand.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        appsData.Add(new AppTile
                        {
                            Id = reader.GetInt32(0),
                            Name = reader.GetString(1),
                            Type = reader.GetString(2), 
                            TileSize = reader.GetString(3),
                            TileBackground = reader.IsDBNull(4) ? null : reader.GetString(4),
                            TileIcon = reader.IsDBNull(5) ? null : reader.GetString(5),
                            Command = reader.IsDBNull(6) ? null : reader.GetString(6),
                            DisplayOrder = reader.GetInt32(7),
                            IsActive = reader.GetBoolean(8),
                            CreatedAt = DateTime.Parse(reader.GetString(9)),
                            UpdatedAt = DateTime.Parse(reader.GetString(10))
                        });
                    }
                }
            }
            
            // Replace all apps from the local platform's Apps table
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={dbPath}"))
            {
                await connection.OpenAsync();
                
                // Clear existing apps from local platform's Apps table
                var clearCommand = connection.CreateCommand();
                // The local table is cleared before any insert, and no transaction is used. If an
                // insert fails partway, the local Apps table is left with only the rows already
                // inserted.
                clearCommand.CommandText = "DELETE FROM Apps";
                await clearCommand.ExecuteNonQueryAsync();
                
                // Insert apps from the downloaded database into local platform's Apps table
                var insertCommand = connection.CreateCommand();
                insertCommand.CommandText = @"
                        INSERT INTO Apps (Id, Name, Type, TileSize, TileBackground, TileIcon, Command, DisplayOrder, IsActive, CreatedAt, UpdatedAt)
                        VALUES (@Id, @Name, @Type, @TileSize, @TileBackground, @TileIcon, @Command, @DisplayOrder, @IsActive, @CreatedAt, @UpdatedAt)";
                
                foreach (var app in appsData)
                {
                    insertCommand.Parameters.Clear();
                    insertCommand.Parameters.AddWithValue("@Id", app.Id);
                    insertCommand.Parameters.AddWithValue("@Name", app.Name);
                    insertCommand.Parameters.AddWithValue("@Type", app.Type);
                    insertCommand.Parameters.AddWithValue("@TileSize", app.TileSize);
                    insertCommand.Parameters.AddWithValue("@TileBackground", app.TileBackground ?? (object)DBNull.Value);
                    insertCommand.Parameters.AddWithValue("@TileIcon", app.TileIcon ?? (object)DBNull.Value);
                    insertCommand.Parameters.AddWithValue("@Command", app.Command ?? (object)DBNull.Value);
                    insertCommand.Parameters.AddWithValue("@DisplayOrder", app.DisplayOrder);
                    insertCommand.Parameters.AddWithValue("@IsActive", app.IsActive);
                    // Dates are written in a fixed sortable format, dropping any fraction of a
                    // second.
                    insertCommand.Parameters.AddWithValue("@CreatedAt", app.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss"));
                    insertCommand.Parameters.AddWithValue("@UpdatedAt", app.UpdatedAt.ToString("yyyy-MM-dd HH:mm:ss"));
                    
                    await insertCommand.ExecuteNonQueryAsync();
                }
            }
            
            return true;
        }
        catch (Exception ex)
        {
            return false;
        }
    }
    
    public async Task<bool> SyncDatabaseDownAsync()
    {
        try
        {
            // Check if device is paired first
            if (!await IsPairedAsync())
            {
                return false;
            }
            
            var settings = await GetKioskSettingsAsync();
            var pairingData = await GetPairingDataAsync();
            
            if (pairingData == null)
            {
                return false;
            }
            
            var instanceId = pairingData.InstanceId ?? string.Empty;
            var kioskId = pairingData.KioskInfo?.KioskId ?? string.Empty;
            // Get current group ID from API (more reliable than stored pairing data)
            var groupId = await GetCurrentGroupIdFromApiAsync(instanceId, kioskId, pairingData.AccessToken ?? string.Empty);
            if (groupId <= 0)
            {
                // Fallback to stored pairing data if API call fails
                groupId = pairingData.GroupId;
                // Unlike the other group lookups, this path refuses to sync without a positive
                // group id.
                if (groupId <= 0)
                {
                    return false;
                }
            }
            
            // Construct Database URL for availability check
            var databaseUrl = $"{settings.ContentSync.BlobStorageBaseUrl}/{instanceId}/{groupId}/Database/velreria.db";

            // Quick availability check (HEAD request)
            using var httpClient = new HttpClient();
            httpClient.Timeout = TimeSpan.FromSeconds(10);
            // The HEAD request only confirms the file exists. The actual download is done again
            // inside SyncAppsFromDatabaseAsync, which also looks up the group id again.
            var headResponse = await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, databaseUrl));
            
            if (!headResponse.IsSuccessStatusCode)
            {
                return false;
            }
            
            // Database is available - proceed with download and sync
            return await SyncAppsFromDatabaseAsync();
        }
        catch (Exception ex)
        {
            return false;
        }
    }
    
    public async Task<bool> SyncContentAsync()
    {
        try
        {
            ContentSyncStarted?.Invoke(this, EventArgs.Empty);
            
            var settings = await GetKioskSettingsAsync();
            if (!settings.ContentSync.AutoSyncEnabled)
            {
                ContentSyncCompleted?.Invoke(this, false);
                return false;
            }

            // Check if kiosk is paired
            if (!await IsPairedAsync())
            {
                ContentSyncCompleted?.Invoke(this, false);
                return false;
            }
            
            // Step 1: Sync Apps from Database (SQLite AppCache) - Slide App Specific
            await SyncAppsFromDatabaseAsync();
            
            // Step 2: Download Playlist to TEMP file first
            string tempPlaylistPath = await GetLocalPlaylistPathAsync() + ".tmp";
            var (playlistSuccess, playlistError) = await DownloadPlaylistToPathAsync(tempPlaylistPath);
            if (!playlistSuccess)
            {
                ContentSyncCompleted?.Invoke(this, false);
                return false;
            }
            
            // Step 3: Parse NEW playlist for media files
            var mediaFilesInPlaylist = await ParsePlaylistForMediaFilesAsync(tempPlaylistPath);
            
            // Step 4: Download media files BEFORE updating playlist
            if (mediaFilesInPlaylist.Any())
            {
                var mediaSyncResult = await DownloadMediaFilesAsync(mediaFilesInPlaylist);
                // Any media failure, as judged by DownloadMediaFilesAsync, keeps the old playlist
                // and discards the new one.
                if (!mediaSyncResult)
                {
                    // Clean up temp playlist
                    if (File.Exists(tempPlaylistPath))
                    {
                        File.Delete(tempPlaylistPath);
                    }
                    ContentSyncCompleted?.Invoke(this, false);
                    return false;
                }
            }
            
            // Step 5: Move temp playlist to final location
            string finalPlaylistPath = await GetLocalPlaylistPathAsync();
            
            // Ensure directory exists (should exist from media files download, but verify)
            var playlistDir = Path.GetDirectoryName(finalPlaylistPath);
            if (!Directory.Exists(playlistDir))
            {
                Directory.CreateDirectory(playlistDir!);
            }
            
            // Atomic move with retry logic
            int retryCount = 0;
            bool moveSuccessful = false;
            
            while (retryCount < 3 && !moveSuccessful)
            {
                try
                {
                    // Move with overwrite enabled
                    File.Move(tempPlaylistPath, finalPlaylistPath, overwrite: true);
                    moveSuccessful = true;
                }
                catch (IOException moveEx) when (moveEx.Message.Contains("being used by another process"))
                {
                    retryCount++;
                    
                    if (retryCount < 3)
                    {
                        // Wait 1 second before retry
                        await Task.Delay(1000);
                    }
                }
                catch (Exception)
                {
                    // Other exceptions (permission, path issues, etc.)
                    throw; // Re-throw to outer catch block
                }
            }
            
            // When retries run out, the .tmp playlist is left in place. The next sync overwrites
            // it.
            if (!moveSuccessful)
            {
                // Move failed after 3 retries - keep the existing playlist
                ContentSyncCompleted?.Invoke(this, false);
                return false;
            }
            
            ContentSyncCompleted?.Invoke(this, true);
            return true;
        }
        catch (Exception ex)
        {
            // Cleanup temp playlist on error
            try
            {
                var tempPlaylistPath = await GetLocalPlaylistPathAsync() + ".tmp";
                if (File.Exists(tempPlaylistPath))
                {
                    File.Delete(tempPlaylistPath);
                }
            }
            catch (Exception cleanupEx)
            {
            }
            
            ContentSyncCompleted?.Invoke(this, false);
            return false;
        }
    }

    public async Task<bool> DownloadPlaylistAsync()
    {
        try
        {
            var playlistPath = await GetLocalPlaylistPathAsync();
            // This writes straight over the live playlist with no temp file and no media download
            // first.
            var (success, _) = await DownloadPlaylistToPathAsync(playlistPath);
            return success;
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    public async Task<(bool Success, string? ErrorMessage)> DownloadPlaylistWithErrorAsync()
    {
        try
        {
            var playlistPath = await GetLocalPlaylistPathAsync();
            return await DownloadPlaylistToPathAsync(playlistPath);
        }
        catch (Exception ex)
        {
            return (false, $"Exception: {ex.Message}");
        }
    }

    private async Task<(bool Success, string? ErrorMessage)> DownloadPlaylistToPathAsync(string targetPath)
    {
        try
        {
            var settings = await GetKioskSettingsAsync();
            string playlistUrl;
            
            // Diagnostic: Check pairing data first
            var pairingData = await GetPairingDataAsync();
            if (pairingData == null)
            {
                return (false, "No pairing data available");
            }
            
            
            // Only serverless sync is supported. With UseServerlessSync off, every playlist
            // download fails with a message.
            if (settings.ContentSync.UseServerlessSync)
            {
                // Direct blob storage access
                playlistUrl = await GetPlaylistUrlAsync();
            }
            else
            {
                // Backend API mediation is not available
                return (false, "API mode not yet implemented");
            }
            
            // An empty URL means the pairing data had no instance id, or the URL could not be
            // built.
            if (string.IsNullOrEmpty(playlistUrl))
            {
                return (false, "Failed to get playlist URL - URL is empty");
            }
            
            
            // Ensure target directory exists
            var directory = Path.GetDirectoryName(targetPath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory!);
            }
            
            // Use direct HTTP request (simpler than LanrimexApiClient)
            using var httpClient = new HttpClient();
            
            var response = await httpClient.GetAsync(playlistUrl);
            
            if (response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsByteArrayAsync();
                // The file is written only after a success status, so a failed download never
                // truncates the existing target.
                await File.WriteAllBytesAsync(targetPath, content);
                
                return (true, null);
            }
            else
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                
                // Create a detailed error message for the user
                var errorMessage = $"{(int)response.StatusCode} {response.StatusCode}";
                var detailedError = $"HTTP {errorMessage}";
                
                // Try to extract meaningful error from response
                if (!string.IsNullOrWhiteSpace(errorContent))
                {
                    try
                    {
                        // Try to parse as JSON to get error details
                        var errorJson = System.Text.Json.JsonSerializer.Deserialize<System.Text.Json.JsonElement>(errorContent);
                        if (errorJson.TryGetProperty("error", out var errorProp))
                        {
                            detailedError += $": {errorProp.GetString()}";
                        }
                        else if (errorJson.TryGetProperty("message", out var messageProp))
                        {
                            detailedError += $": {messageProp.GetString()}";
                        }
                        else
                        {
                            // Otherwise use the raw content (truncated)
                            var truncated = errorContent.Length > 200 ? errorContent.Substring(0, 200) + "..." : errorContent;
                            detailedError += $"\n{truncated}";
                        }
                    }
                    catch
                    {
                        // If not JSON, use the raw content (truncated)
                        var truncated = errorContent.Length > 200 ? errorContent.Substring(0, 200) + "..." : errorContent;
                        detailedError += $"\n{truncated}";
                    }
                }
                
                return (false, detailedError);
            }
        }
        catch (Exception ex)
        {
            var errorMessage = $"Exception: {ex.Message}";
            if (ex.InnerException != null)
                errorMessage += $" ({ex.InnerException.Message})";
            return (false, errorMessage);
        }
    }

    public async Task<bool> DownloadMediaFilesAsync(List<string> fullPaths)
    {
        try
        {
            var settings = await GetKioskSettingsAsync();
            var pairingData = await GetPairingDataAsync();
            
            var mediaFolder = await ProfileService.GetMediaFilesFolderAsync();
            int downloadedCount = 0;
            int failedCount = 0;
            int skippedCount = 0;
            
            var instanceId = pairingData?.InstanceId ?? string.Empty;
            var kioskId = pairingData?.KioskInfo?.KioskId ?? string.Empty;
            // Get current group ID from API (more reliable than stored pairing data)
            var groupId = await GetCurrentGroupIdFromApiAsync(instanceId, kioskId, pairingData?.AccessToken ?? string.Empty);
            if (groupId <= 0)
            {
                // Fallback to stored pairing data if API call fails
                groupId = pairingData?.GroupId ?? 0;
            }
            else if (pairingData != null && groupId != pairingData.GroupId)
            {
                // Update pairing data with new group ID if API returned a different value
                pairingData.GroupId = groupId;
                await SavePairingDataAsync(pairingData);
            }
            
            foreach (var fullPath in fullPaths)
            {
                try
                {
                    // Extract just the filename from the full path (remove ../../Media/ prefix)
                    var fileName = Path.GetFileName(fullPath);
                    // Files are stored flat by file name alone. Two playlist paths with the same
                    // file name map to one local file, and only the first is downloaded.
                    var localPath = Path.Combine(mediaFolder!.Path, fileName);
                    
                    // Skip if file already exists with correct name (no gradual renaming)
                    if (File.Exists(localPath))
                    {
                        skippedCount++;
                        continue;
                    }
                    
                    // Construct full URL for download using the full path from WPL
                    var mediaUrl = $"{settings.ContentSync.BlobStorageBaseUrl}/{instanceId}/{groupId}/{fullPath}";
                    
                    using var httpClient = new HttpClient();
                    httpClient.Timeout = TimeSpan.FromMinutes(5); // 5 minute timeout for each file
                    
                    var response = await httpClient.GetAsync(mediaUrl);
                    if (response.IsSuccessStatusCode)
                    {
                        var content = await response.Content.ReadAsByteArrayAsync();
                        await File.WriteAllBytesAsync(localPath, content);
                        downloadedCount++;
                    }
                    else
                    {
                        failedCount++;
                    }
                }
                catch (Exception ex)
                {
                    failedCount++;
                }
            }
            
            // One success or one skip is enough to return true, even if every other file failed.
            // It returns false only when nothing was downloaded or already present.
            return downloadedCount > 0 || skippedCount > 0; // Consider successful if any files were processed
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    public async Task<string> GetPlaylistUrlAsync()
    {
        try
        {
            var settings = await GetKioskSettingsAsync();
            var pairingData = await GetPairingDataAsync();
            
            // With no instance id an empty URL is returned, and the caller turns that into an
            // error.
            if (pairingData?.InstanceId == null) 
            {
                return string.Empty;
            }
            
            
            var instanceId = pairingData.InstanceId;
            var kioskId = pairingData.KioskInfo?.KioskId ?? string.Empty;
            // Get current group ID from API (more reliable than stored pairing data)
            var groupId = await GetCurrentGroupIdFromApiAsync(instanceId, kioskId, pairingData.AccessToken);
            if (groupId <= 0)
            {
                // Fallback to stored pairing data if API call fails
                groupId = pairingData.GroupId;
            }
            else if (groupId != pairingData.GroupId)
            {
                // Update pairing data with new group ID if API returned a different value
                pairingData.GroupId = groupId;
                await SavePairingDataAsync(pairingData);
            }
            
            var mediaBaseUrl = settings.ContentSync.BlobStorageBaseUrl;
            return $"{mediaBaseUrl}/{instanceId}/{groupId}/Media/playlist.wpl";
        }
        catch (Exception ex)
        {
            return string.Empty;
        }
    }

    public async Task<bool> IsPlaylistUpdatedAsync()
    {
        try
        {
            var localPlaylistPath = await GetLocalPlaylistPathAsync();
            
            // Always treat the playlist as needing an update
            return true;
        }
        catch (Exception ex)
        {
            return true; // Assume update needed on error
        }
    }

    private async Task<string> GetLocalPlaylistPathAsync()
    {
        // Save playlist to shared media folder
        var mediaFolder = await ProfileService.GetMediaFolderAsync();
        return Path.Combine(mediaFolder!.Path, "playlist.wpl");
    }

    private async Task<int> GetCurrentGroupIdFromApiAsync(string instanceId, string kioskId, string accessToken)
    {
        try
        {
            // Zero tells callers to fall back to the stored group id, and it is returned for every
            // failure.
            if (string.IsNullOrEmpty(instanceId) || string.IsNullOrEmpty(kioskId) || string.IsNullOrEmpty(accessToken))
            {
                return 0;
            }

            // Call API to get current kiosk info including group ID
            var url = $"https://api.kioskcloud.example/v1/instances/{instanceId}/kiosks/{kioskId}";
            var authHeader = new AuthenticationHeaderValue("Bearer", accessToken);

            var response = await LanrimexApiClient.GetAsync(url, authHeader);

            if (string.IsNullOrWhiteSpace(response))
            {
                return 0;
            }

            var kioskResponse = JsonSerializer.Deserialize<KioskDataResponse>(response);

            // Only a positive group id is accepted. Zero or negative ids count as not found.
            if (kioskResponse?.KiosksGroup != null && kioskResponse.KiosksGroup.IdKioskGroup > 0)
            {
                return kioskResponse.KiosksGroup.IdKioskGroup;
            }

            return 0;
        }
        catch (Exception ex)
        {
            return 0;
        }
    }

    private async Task<List<string>> ParsePlaylistForMediaFilesAsync(string playlistPath)
    {
        var filePaths = new List<string>();
        
        try
        {
            var content = await File.ReadAllTextAsync(playlistPath);
            // Use \n to match actual WPL content structure (not \r\n)
            var lines = content.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            
            
            foreach (var line in lines)
            {
                var trimmedLine = line.Trim();
                // Pattern: <media ... value="path/to/file.mp4"/>
                if (trimmedLine.StartsWith("<media") && trimmedLine.Contains("value="))
                {
                    // The + 7 skips the length of value=" itself. If the text is absent, IndexOf
                    // returns -1, giving 6, and the check below rejects it.
                    var valueStart = trimmedLine.IndexOf("value=\"") + 7;
                    var valueEnd = trimmedLine.IndexOf("\"", valueStart);
                    if (valueStart > 6 && valueEnd > valueStart)
                    {
                        var value = trimmedLine.Substring(valueStart, valueEnd - valueStart);
                        if (!string.IsNullOrEmpty(value))
                        {
                            filePaths.Add(value);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
        }
        
        // A read failure returns whatever paths were collected, possibly none, and the sync then
        // treats the playlist as having no media.
        return filePaths;
    }
    #endregion
    
    #region Startup Synchronization
    
    public async Task<bool> PerformStartupSyncAsync()
    {
        try
        {
            // Check settings first before any validation or sync operations
            var initialSettings = await GetKioskSettingsAsync();
            
            // Step 1: Check if device is paired - exit if not
            var isPaired = await IsPairedAsync();
            if (!isPaired)
            {
                return false;
            }
            
            // Step 2: Check internet connectivity - exit if offline
            var isOnline = await IsInternetAvailableAsync();
            if (!isOnline)
            {
                return false;
            }
            
            // Step 3: Check token validity - exit if invalid/expired
            var tokenData = await GetPairingDataAsync();
            if (tokenData == null)
            {
                return false;
            }
            
            if (string.IsNullOrEmpty(tokenData.AccessToken))
            {
                return false;
            }
            
            // Check if access token is expired or invalid  
            if (tokenData.IsTokenExpired)
            {
                // An expired token with no refresh token ends the startup sync without marking the
                // pairing invalid.
                if (string.IsNullOrEmpty(tokenData.RefreshToken))
                {
                    return false;
                }
                // Try to refresh the token; GetApiTokenAsync marks the pairing invalid only when the
                // refresh is refused with 401, so a network or server error keeps it paired
                var newToken = await LanrimexApiClient.GetApiTokenAsync(this);
                if (string.IsNullOrEmpty(newToken))
                {
                    return false;
                }
            }
            
            // Step 4: AutoSync must be enabled
            if (!initialSettings.ContentSync.AutoSyncEnabled)
            {
                return false;
            }
            
            // Step 5: Execute synchronization on startup
            if (!initialSettings.ContentSync.StartupSyncEnabled)
            {
                return false;
            }
            
            // SyncContentAsync raises ContentSyncCompleted itself.
            return await SyncContentAsync();
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    private async Task<bool> IsInternetAvailableAsync()
    {
        try
        {
            // Use HttpClient directly to check connectivity
            using var client = new HttpClient();
            client.Timeout = TimeSpan.FromSeconds(10);
            
            // Connectivity is judged by a successful response from this public site within 10
            // seconds. A blocked or slow route counts as offline.
            var response = await client.GetAsync("https://www.google.com");
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            return false;
        }
    }
    
    #endregion
}
