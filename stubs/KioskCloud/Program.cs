// Stand-in for the kiosk vendor's cloud services, for running and testing VelreRia off-line:
// the account/pairing API, the pairing portal, the content and update blob storage, the IoT Hub
// service REST API (HTTPS on 127.0.0.1:443, routed by Host header) and the Service Bus namespace
// (AMQP on 127.0.0.1:5671, ServiceBusBroker.cs). Not the vendor's code.
using System.Net;
using System.Security.Cryptography.X509Certificates;
using KioskCloud;

var here = Directory.GetCurrentDirectory();
string Opt(string arg, string env, string fallback)
{
    for (var i = 0; i < args.Length; i++)
    {
        if (args[i] == "--" + arg && i + 1 < args.Length) return args[i + 1];
        if (args[i].StartsWith("--" + arg + "=")) return args[i][(arg.Length + 3)..];
    }
    return Environment.GetEnvironmentVariable(env) is { Length: > 0 } v ? v : fallback;
}

var cloudJson = Path.GetFullPath(Opt("cloud", "KIOSKCLOUD_CONFIG", Path.Combine(here, "data", "cloud.json")));
var contentDir = Path.GetFullPath(Opt("content", "KIOSKCLOUD_CONTENT", Path.Combine(here, "data", "content")));
var updatesDir = Path.GetFullPath(Opt("updates", "KIOSKCLOUD_UPDATES", Path.Combine(here, "data", "updates")));
var certDir = Opt("cert-dir", "KIOSKCLOUD_CERT_DIR", "/var/lib/kioskcloud");
var httpsPort = int.Parse(Opt("https-port", "KIOSKCLOUD_HTTPS_PORT", "443"));
var amqpPort = int.Parse(Opt("amqp-port", "KIOSKCLOUD_AMQP_PORT", "5671"));

var certificate = X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(certDir, "server.pfx"), password: null);

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, httpsPort, l => l.UseHttps(certificate)));
var app = builder.Build();
var log = app.Logger;

var config = CloudConfigFile.Read(cloudJson, log);
var state = new CloudState(config);
log.LogInformation("Content from {Content}, updates from {Updates}", contentDir, updatesDir);

app.Use(async (ctx, next) =>
{
    await next();
    log.LogInformation("{Method} https://{Host}{Path}{Query} -> {Status}", ctx.Request.Method, ctx.Request.Host,
        ctx.Request.Path, ctx.Request.QueryString, ctx.Response.StatusCode);
});

Routes.MapAccountApi(app, state, "api.kioskcloud.example", "api.kioskvendor.example");
Routes.MapPortal(app, state, "portal.kiosk-vendor.example", "portal.kioskvendor.example");
Routes.MapFolder(app, "kiosk-content.example", "", contentDir);
Routes.MapFolder(app, "lanrimex.blob.core.windows.net", "/kioskapp", updatesDir);
Routes.MapIoTHub(app, state);
// The program's connectivity check (KioskService.IsInternetAvailableAsync) asks this host.
app.MapGet("/", () => Results.Content("<!DOCTYPE html><title>Online</title><p>Online.</p>", "text/html"))
    .RequireHost("www.google.com");

await app.StartAsync();
await using (var broker = new ServiceBusBroker(certificate, config.ServiceBus, amqpPort))
{
    await broker.StartAsync();
    Console.WriteLine($"KioskCloud ready: https on 127.0.0.1:{httpsPort}, amqp on 127.0.0.1:{amqpPort}");
    await app.WaitForShutdownAsync();
}
