using VelreRia.Core.Contracts.Services;

namespace VelreRia.Core.Services;

/// <summary>
/// Implements a memberless interface, so it holds no logic.
/// </summary>
public class FileService : IFileService
{
}
