/*
 * Fetches a feed URL's items, or just its latest item, which may be null.
 */
using VelreRia.Models;

namespace VelreRia.Services;

public interface IRSSService
{
    Task<List<RSSItem>> GetRSSItemsAsync(string feedUrl);
    Task<RSSItem?> GetLatestRSSItemAsync(string feedUrl);
}
