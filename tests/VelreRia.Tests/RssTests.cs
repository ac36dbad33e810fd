using System.Net;
using System.Net.Sockets;
using System.Text;
using VelreRia.Services;

namespace VelreRia.Tests;

public class RssTests
{
    /// <summary>
    /// Items are out of date order. The newest uses a +0200 offset, Middle has no link, and only
    /// Older has a description and author.
    /// </summary>
    private const string Feed = """
        <?xml version="1.0" encoding="UTF-8"?>
        <rss version="2.0">
          <channel>
            <title>Local news</title>
            <item>
              <title>Older</title>
              <link>http://news.example/1</link>
              <description>First item</description>
              <author>desk@news.example</author>
              <pubDate>Mon, 02 Jun 2025 08:00:00 GMT</pubDate>
            </item>
            <item>
              <title>Newest</title>
              <link>http://news.example/2</link>
              <pubDate>Wed, 04 Jun 2025 09:30:00 +0200</pubDate>
            </item>
            <item>
              <title>Middle</title>
              <pubDate>Tue, 03 Jun 2025 10:00:00 GMT</pubDate>
            </item>
          </channel>
        </rss>
        """;

    [Fact]
    public async Task FeedItemsAreReadAndTheLatestIsTheNewestByDate()
    {
        using var server = new FeedServer(HttpStatusCode.OK, Feed);
        var service = new RSSService();

        var items = await service.GetRSSItemsAsync(server.Url);

        // Items keep document order and are not sorted by date.
        Assert.Equal(new[] { "Older", "Newest", "Middle" }, items.Select(item => item.Title));
        Assert.Equal(("http://news.example/1", "First item", "desk@news.example"), (items[0].Link, items[0].Description, items[0].Author));
        // 09:30 at +0200 is 07:30 UTC.
        Assert.Equal(new DateTime(2025, 6, 4, 7, 30, 0, DateTimeKind.Utc), items[1].PubDate.ToUniversalTime());
        // A missing link becomes an empty string.
        Assert.Equal("", items[2].Link);

        // The latest item is chosen by date, not by position.
        Assert.Equal("Newest", (await service.GetLatestRSSItemAsync(server.Url))?.Title);
    }

    [Fact]
    public async Task WithoutDatesTheLatestItemIsTheFeedsFirst()
    {
        // An unparsable pubDate does not count as newer, so the first item wins.
        using var server = new FeedServer(HttpStatusCode.OK,
            "<rss version=\"2.0\"><channel><item><title>Top</title></item><item><title>Next</title><pubDate>not a date</pubDate></item></channel></rss>");

        var latest = await new RSSService().GetLatestRSSItemAsync(server.Url);

        Assert.Equal("Top", latest?.Title);
    }

    /// <summary>
    /// An HTTP error, non-RSS XML, non-XML and an empty channel all give an empty list and a null
    /// latest item rather than an exception.
    /// </summary>
    [Theory]
    [InlineData(HttpStatusCode.NotFound, "<rss version=\"2.0\"><channel><item><title>Hidden</title></item></channel></rss>")]
    [InlineData(HttpStatusCode.OK, "<html><body>Not a feed</body></html>")]
    [InlineData(HttpStatusCode.OK, "not xml at all")]
    [InlineData(HttpStatusCode.OK, "<rss version=\"2.0\"><channel><title>Empty</title></channel></rss>")]
    public async Task AFeedThatCannotBeReadGivesNoItems(HttpStatusCode status, string body)
    {
        using var server = new FeedServer(status, body);
        var service = new RSSService();

        Assert.Empty(await service.GetRSSItemsAsync(server.Url));
        Assert.Null(await service.GetLatestRSSItemAsync(server.Url));
    }

    /// <summary>
    /// Answers every request on 127.0.0.1 with one status and body.
    /// </summary>
    private sealed class FeedServer : IDisposable
    {
        private readonly HttpListener _listener = new();

        public FeedServer(HttpStatusCode status, string body)
        {
            // Port 0 lets the system choose a free port. The probe is stopped so HttpListener can
            // bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Url = $"http://127.0.0.1:{port}/feed.xml";
            // HttpListener prefixes must end with a slash.
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _ = Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    try
                    {
                        var context = await _listener.GetContextAsync();
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.StatusCode = (int)status;
                        context.Response.ContentType = "application/rss+xml";
                        await context.Response.OutputStream.WriteAsync(bytes);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            });
        }

        public string Url { get; }

        public void Dispose() => _listener.Close();
    }
}
