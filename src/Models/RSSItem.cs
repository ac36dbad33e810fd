/*
 * One feed entry; its text fields default to empty, while PubDate defaults to DateTime.MinValue.
 */
namespace VelreRia.Models;

public class RSSItem
{
    public string Title { get; set; } = "";
    public string Description { get; set; } = "";
    public string Link { get; set; } = "";
    public DateTime PubDate
    {
        get; set;
    }
    public string Author { get; set; } = "";
}
