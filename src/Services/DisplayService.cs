using VelreRia.Contracts.Services;

namespace VelreRia.Services;

/// <summary>
/// This class has no members, so IDisplayService can only declare members that have default
/// implementations.
/// </summary>
public class DisplayService : IDisplayService
{
}
