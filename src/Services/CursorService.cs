using VelreRia.Contracts.Services;

namespace VelreRia.Services;

/// <summary>
/// This class has no members, so ICursorService can only declare members that have default
/// implementations.
/// </summary>
public class CursorService : ICursorService
{
}
