using System.Globalization;
using System.Xml.Linq;
using Serilog;
using VelreRia.Models;

namespace VelreRia.Services;

/// <summary>
/// Reads RSS 2.0 feeds: the item elements of the feed's channel, in feed order.
/// </summary>
public class RSSService : IRSSService
{
    private static readonly HttpClient HttpClient = new() { Timeout = TimeSpan.FromSeconds(30) };

    /// <summary>
    /// An unreachable feed, an error answer or a document that is not XML gives an empty list.
    /// </summary>
    public async Task<List<RSSItem>> GetRSSItemsAsync(string feedUrl)
    {
        try
        {
            var content = await HttpClient.GetStringAsync(feedUrl);
            var document = XDocument.Parse(content);
            var channel = document.Root?.Element("channel");
            if (channel == null)
            {
                Log.Warning("The feed {FeedUrl} has no RSS channel", feedUrl);
                return new List<RSSItem>();
            }

            return channel.Elements("item").Select(item => new RSSItem
            {
                Title = item.Element("title")?.Value.Trim() ?? string.Empty,
                Description = item.Element("description")?.Value.Trim() ?? string.Empty,
                Link = item.Element("link")?.Value.Trim() ?? string.Empty,
                PubDate = ParsePubDate(item.Element("pubDate")?.Value),
                Author = item.Element("author")?.Value.Trim() ?? string.Empty
            }).ToList();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Could not read the feed {FeedUrl}", feedUrl);
            return new List<RSSItem>();
        }
    }

    /// <summary>
    /// The item with the latest publication date; among items without a date, the feed's first.
    /// </summary>
    public async Task<RSSItem?> GetLatestRSSItemAsync(string feedUrl)
    {
        var items = await GetRSSItemsAsync(feedUrl);
        return items.OrderByDescending(item => item.PubDate).FirstOrDefault();
    }

    /// <summary>
    /// RSS dates are RFC 822 ("Tue, 10 Jun 2003 09:41:01 GMT" or with a "+0200" offset); they are
    /// given in local time. A missing or unreadable date gives DateTime.MinValue.
    /// </summary>
    private static DateTime ParsePubDate(string? value)
    {
        if (!string.IsNullOrWhiteSpace(value) &&
            DateTimeOffset.TryParse(value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date))
        {
            return date.LocalDateTime;
        }

        return DateTime.MinValue;
    }
}
