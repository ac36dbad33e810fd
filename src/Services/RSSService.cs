using VelreRia.Models;

namespace VelreRia.Services;

public class RSSService : IRSSService
{
    public Task<List<RSSItem>> GetRSSItemsAsync(string feedUrl) => Task.FromResult(new List<RSSItem>());
    public Task<RSSItem?> GetLatestRSSItemAsync(string feedUrl) => Task.FromResult<RSSItem?>(null);
}
