namespace VelreRia.Contracts.Services;

public interface ILocalSettingsService
{
    /// <summary>
    /// A null result means no value was read for the key.
    /// </summary>
    Task<T?> ReadSettingAsync<T>(string key);

    Task SaveSettingAsync<T>(string key, T value);
}
