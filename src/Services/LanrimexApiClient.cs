using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Serilog;
using VelreRia.Contracts.Services;
using VelreRia.Models;

namespace VelreRia.Services;

/// <summary>
/// HTTP calls to the kiosk cloud API, and the access token for them: an expired token is
/// renewed with the refresh token and saved; a refresh answered 401 marks the pairing invalid.
/// </summary>
public static class LanrimexApiClient
{
    /// <summary>
    /// Used only for token renewal, which goes around PostAsync so that a 401 can be told apart
    /// from other failures.
    /// </summary>
    private const string TokenUrl = "https://api.kioskcloud.example/v1/account/token";

    /// <summary>
    /// One client shared by every call. The 30-second timeout applies to each request, and a
    /// timeout throws out of PostAsync and GetAsync because they do not catch it.
    /// </summary>
    private static readonly HttpClient HttpClient = new() { Timeout = TimeSpan.FromSeconds(30) };

    public enum PostContentTypeEnum
    {
        Json
    }

    public static async Task<T?> PostAsync<T>(string url, AuthenticationHeaderValue? authenticationHeaderValue, object content, PostContentTypeEnum contentType)
    {
        var body = await PostAsync(url, authenticationHeaderValue, content, contentType);
        // A failed call (null) or a blank body gives default, because JsonSerializer.Deserialize
        // throws on empty input.
        return string.IsNullOrWhiteSpace(body) ? default : JsonSerializer.Deserialize<T>(body);
    }

    /// <summary>
    /// Returns the response body of a successful call, otherwise null.
    /// </summary>
    public static async Task<string?> PostAsync(string url, AuthenticationHeaderValue? authenticationHeaderValue, object content, PostContentTypeEnum contentType)
    {
        using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = CreateContent(content, contentType) };
        request.Headers.Authorization = authenticationHeaderValue;
        using var response = await HttpClient.SendAsync(request);
        if (!response.IsSuccessStatusCode)
        {
            Log.Warning("POST {Url} answered {StatusCode}", url, (int)response.StatusCode);
            return null;
        }

        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Returns the response body of a successful call, otherwise null.
    /// </summary>
    public static async Task<string?> GetAsync(string url, AuthenticationHeaderValue authenticationHeaderValue)
    {
        using var request = new HttpRequestMessage(HttpMethod.Get, url);
        request.Headers.Authorization = authenticationHeaderValue;
        using var response = await HttpClient.SendAsync(request);
        if (!response.IsSuccessStatusCode)
        {
            Log.Warning("GET {Url} answered {StatusCode}", url, (int)response.StatusCode);
            return null;
        }

        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The stored access token, renewed first when it has expired. Null when there is no pairing
    /// or the renewal fails; a refresh answered 401 also marks the stored pairing invalid.
    /// </summary>
    public static async Task<string?> GetApiTokenAsync(IKioskService? kioskService)
    {
        // With no service passed in, the one from the app's service container is used.
        kioskService ??= App.GetService<IKioskService>();
        var pairingData = await kioskService.GetPairingDataAsync();
        if (pairingData == null || string.IsNullOrEmpty(pairingData.AccessToken))
        {
            return null;
        }

        // Renewal happens only once IsTokenExpired says so; until then the stored token is
        // returned unchanged.
        if (!pairingData.IsTokenExpired)
        {
            return pairingData.AccessToken;
        }

        if (string.IsNullOrEmpty(pairingData.RefreshToken))
        {
            return null;
        }

        try
        {
            var request = new TokenRequest { GrantType = "refresh_token", Code = pairingData.RefreshToken };
            // Sent without an Authorization header; the refresh token travels in the body.
            using var response = await HttpClient.PostAsync(TokenUrl, CreateContent(request, PostContentTypeEnum.Json));
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                Log.Warning("Refresh token refused (401): the pairing is no longer valid");
                // Only a 401 invalidates the pairing. Other status codes and exceptions leave it
                // as it is, so the next call finds the token still expired and tries again.
                pairingData.IsValid = false;
                await kioskService.SavePairingDataAsync(pairingData);
                return null;
            }

            if (!response.IsSuccessStatusCode)
            {
                Log.Warning("Token refresh answered {StatusCode}", (int)response.StatusCode);
                return null;
            }

            var token = JsonSerializer.Deserialize<TokenResponse>(await response.Content.ReadAsStringAsync());
            if (token == null || string.IsNullOrEmpty(token.Token))
            {
                return null;
            }

            pairingData.AccessToken = token.Token;
            // A response without a new refresh token keeps the old one.
            pairingData.RefreshToken = string.IsNullOrEmpty(token.RefreshToken) ? pairingData.RefreshToken : token.RefreshToken;
            pairingData.TokenExpiration = token.Expiration;
            // A successful refresh also restores a pairing that an earlier 401 marked invalid.
            pairingData.IsValid = true;
            await kioskService.SavePairingDataAsync(pairingData);
            return token.Token;
        }
        catch (Exception ex)
        {
            // Timeouts, network errors and malformed JSON all end here as null, so callers never
            // see an exception from renewal.
            Log.Warning(ex, "Token refresh failed");
            return null;
        }
    }

    /// <summary>
    /// Default JsonSerializer options, so property names keep their C# casing unless the type's
    /// attributes say otherwise.
    /// </summary>
    private static HttpContent CreateContent(object content, PostContentTypeEnum contentType) =>
        new StringContent(JsonSerializer.Serialize(content), Encoding.UTF8, "application/json");
}
