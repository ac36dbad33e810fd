namespace VelreRia.Contracts.Services;

public interface IHybridCommandService
{
    /// <summary>
    /// The returned bool reports whether initialization succeeded.
    /// </summary>
    Task<bool> InitializeAsync();
}
