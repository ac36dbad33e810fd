namespace VelreRia.Contracts.Services;

/// <summary>
/// A command taken from the Actions queue: its action name and parameters.
/// </summary>
public class ServiceBusMessage
{
    public string Action { get; set; } = string.Empty;

    public Dictionary<string, object> Parameters { get; set; } = new();
}
