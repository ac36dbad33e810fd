using VelreRia.Core.Models;

namespace VelreRia.Core.Contracts.Services;

// The data the sample pages show: the same fixed set of sample orders for each page.
public interface ISampleDataService
{
    Task<IEnumerable<SampleOrder>> GetContentGridDataAsync();

    Task<IEnumerable<SampleOrder>> GetGridDataAsync();

    Task<IEnumerable<SampleOrder>> GetListDetailsDataAsync();
}
