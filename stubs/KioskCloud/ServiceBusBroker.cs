// Stand-in for the vendor's Azure Service Bus namespace (AMQP 1.0 over TLS on 5671).
// PLACEHOLDER: does nothing. The helper writing the AMQP broker replaces this whole file.
namespace KioskCloud;

public sealed class ServiceBusBroker : IAsyncDisposable
{
    public ServiceBusBroker(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, int port = 5671) { }

    public Task StartAsync() => Task.CompletedTask;

    public ValueTask DisposeAsync() => ValueTask.CompletedTask;
}
