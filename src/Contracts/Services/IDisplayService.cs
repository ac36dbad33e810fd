namespace VelreRia.Contracts.Services;

/// <summary>
/// Declares no members, so a reference through it exposes nothing to call.
/// </summary>
public interface IDisplayService
{
}
