using VelreRia.Core.Contracts.Services;
using VelreRia.Core.Models;

namespace VelreRia.Core.Services;

public class SampleDataService : ISampleDataService
{
    public Task<IEnumerable<SampleOrder>> GetGridDataAsync() => Task.FromResult<IEnumerable<SampleOrder>>(new List<SampleOrder>());
}
