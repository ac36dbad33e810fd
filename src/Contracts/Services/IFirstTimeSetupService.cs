namespace VelreRia.Contracts.Services;

public interface IFirstTimeSetupService
{
    /// <summary>
    /// True while first-time setup still has to be performed.
    /// </summary>
    Task<bool> IsFirstTimeSetupAsync();

    Task PerformFirstTimeSetupAsync();
}
