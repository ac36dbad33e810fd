/*
 * A feed channel's title, description, link and items, each defaulting to empty rather than null.
 */
namespace VelreRia.Models;

public class RSSChannel
{
    public string Title { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public string Link { get; set; } = string.Empty;
    public List<RSSItem> Items { get; set; } = new List<RSSItem>();
}
