// Stand-in for Azure Service Bus (messaging-namespace.example:5671): an AMQP 1.0 broker over TLS
// built on Microsoft.Azure.Amqp's own server classes, enough for the Microsoft.Azure.ServiceBus
// client's QueueClient / MessageSender / MessageReceiver. It supports:
// - TLS with the given certificate, SASL ANONYMOUS and MSSBCBS;
// - $cbs put-token: the SAS token's signature is checked with cloud.json's serviceBus keyName and
//   key (status-code 202, or 401 for a wrong key name, signature or an expired token);
// - queues named by entity path (e.g. "k1/Actions"), created on first use, held in memory only;
// - send: body, properties, application properties and message annotations are kept as sent;
// - receive in peek-lock, honouring link credit: 16-byte GUID delivery tag (the lock token),
//   header delivery-count, annotations x-opt-locked-until, x-opt-enqueued-time,
//   x-opt-sequence-number; receive-and-delete links (settled on send) also work;
// - accepted = complete; rejected = dead-letter to "{queue}/$DeadLetterQueue" (the error info,
//   e.g. DeadLetterReason, becomes application properties); released/modified = abandon: the
//   message comes back with delivery count + 1; a lock expires after 60 s, or when its receiving
//   link closes, and the message comes back the same way;
// - the management operation com.microsoft:renew-lock on "{queue}/$management"; other
//   management operations (peek, deferred receive, sessions, rules, scheduling) answer 501.
// Not supported: sessions, transactions, topics/subscriptions, authorization of links (a link
// is not tied to a token).
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Azure.Amqp;
using Microsoft.Azure.Amqp.Encoding;
using Microsoft.Azure.Amqp.Framing;
using Microsoft.Azure.Amqp.Sasl;
using Microsoft.Azure.Amqp.Transport;

namespace KioskCloud;

public sealed class ServiceBusBroker : IAsyncDisposable
{
    /// <summary>
    /// This is fixed for every queue. Azure Service Bus sets the lock duration per queue, with one
    /// minute as the default.
    /// </summary>
    static readonly TimeSpan LockDuration = TimeSpan.FromSeconds(60);
    const string DeadLetterSuffix = "/$DeadLetterQueue";

    readonly X509Certificate2 certificate;
    readonly ServiceBusConfig config;
    readonly int port;
    // Guards all state below. Never held while calling into an AMQP link, so that the library's
    // I/O threads may take it from their callbacks without a lock-order deadlock.
    readonly object sync = new();
    readonly Dictionary<string, Entity> entities = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<Guid, Msg> locked = new();
    readonly Dictionary<string, SendingAmqpLink> replyLinks = new();   // "node|reply-to address"
    readonly List<Consumer> consumers = new();
    readonly HashSet<AmqpConnection> connections = new();
    AmqpSettings? settings;
    AmqpTransportListener? listener;
    Timer? sweeper;
    long lastSequence;
    bool pumping, pumpAgain;

    public ServiceBusBroker(X509Certificate2 certificate, ServiceBusConfig config, int port = 5671)
    {
        this.certificate = certificate;
        this.config = config;
        this.port = port;
    }

    /// <summary>Listens on 127.0.0.1:port.</summary>
    public Task StartAsync()
    {
        var sasl = new SaslTransportProvider();
        sasl.Versions.Add(new AmqpVersion(1, 0, 0));
        sasl.AddHandler(new SaslAnonymousHandler());
        sasl.AddHandler(new SaslAnonymousHandler("MSSBCBS"));
        var amqp = new AmqpTransportProvider();
        amqp.Versions.Add(new AmqpVersion(1, 0, 0));
        settings = new AmqpSettings { RuntimeProvider = new Runtime(this) };
        settings.TransportProviders.Add(sasl);
        settings.TransportProviders.Add(amqp);

        // The library's listener does not report a port that is already taken, so try it first.
        using (var probe = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            probe.Bind(new IPEndPoint(IPAddress.Loopback, port));
        var tls = new TlsTransportSettings(new TcpTransportSettings { Host = "127.0.0.1", Port = port })
        {
            Certificate = certificate,
            IsInitiator = false,
        };
        listener = new AmqpTransportListener(new[] { tls.CreateListener() }, settings);
        listener.Listen(OnAccept);
        sweeper = new Timer(_ => Sweep(), null, 1000, 1000);
        Log($"listening on 127.0.0.1:{port}");
        return Task.CompletedTask;
    }

    public ValueTask DisposeAsync()
    {
        sweeper?.Dispose();
        listener?.SafeClose();
        AmqpConnection[] open;
        lock (sync) open = connections.ToArray();
        foreach (var connection in open) connection.SafeClose();
        return ValueTask.CompletedTask;
    }

    sealed class Entity(string name)
    {
        public readonly string Name = name;
        public readonly List<Msg> Messages = new();   // in arrival order
        public bool IsDeadLetter => Name.EndsWith(DeadLetterSuffix, StringComparison.OrdinalIgnoreCase);
    }

    sealed class Msg(Entity home, byte[] raw, long sequence)
    {
        public Entity Home = home;
        public readonly byte[] Raw = raw;               // the sender's sections, encoded (no delivery annotations)
        public readonly long Sequence = sequence;
        public readonly DateTime EnqueuedAt = DateTime.UtcNow;
        public uint Attempts;                           // earlier deliveries (header delivery-count)
        public Guid LockToken;
        public DateTime LockedUntil;
        public Consumer? Holder;
        public string? DeadLetterSource;
        public readonly Dictionary<string, object> ExtraProperties = new();
    }

    sealed class Consumer(Entity entity, SendingAmqpLink link)
    {
        public readonly Entity Entity = entity;
        public readonly SendingAmqpLink Link = link;
        public bool Closed;
    }

    // ---- connections and links ----

    void OnAccept(TransportListener source, TransportAsyncCallbackArgs args)
    {
        if (args.Exception != null || args.Transport == null) return;
        try
        {
            var connection = new AmqpConnection(args.Transport, (ProtocolHeader)args.UserToken, false, settings,
                new AmqpConnectionSettings { ContainerId = "KioskCloud-ServiceBus", MaxFrameSize = 64 * 1024, IdleTimeOut = 240_000 });
            lock (sync) connections.Add(connection);
            connection.Closed += (_, _) => { lock (sync) connections.Remove(connection); };
            _ = OpenAsync(connection);
        }
        catch (Exception ex)
        {
            Log("accept failed: " + ex.Message);
            args.Transport.SafeClose(ex);
        }
    }

    static async Task OpenAsync(AmqpConnection connection)
    {
        try { await connection.OpenAsync(TimeSpan.FromSeconds(60)).ConfigureAwait(false); }
        catch (Exception ex) { Log("connection open failed: " + ex.Message); connection.SafeClose(ex); }
    }

    sealed class Runtime(ServiceBusBroker broker) : IRuntimeProvider
    {
        public AmqpConnection CreateConnection(TransportBase transport, ProtocolHeader protocolHeader, bool isInitiator,
            AmqpSettings amqpSettings, AmqpConnectionSettings connectionSettings)
            => new(transport, protocolHeader, isInitiator, amqpSettings, connectionSettings);

        public AmqpSession CreateSession(AmqpConnection connection, AmqpSessionSettings sessionSettings)
            => new(connection, sessionSettings, this);

        public AmqpLink CreateLink(AmqpSession session, AmqpLinkSettings linkSettings)
        {
            if (linkSettings.Role != true) return new SendingAmqpLink(session, linkSettings);
            // Incoming messages may be up to 1 MiB here. Azure Service Bus allows only 256 KB on
            // the Standard tier.
            linkSettings.MaxMessageSize = 1024 * 1024;
            return new ReceivingAmqpLink(session, linkSettings);
        }

        public IAsyncResult BeginOpenLink(AmqpLink link, TimeSpan timeout, AsyncCallback callback, object state)
        {
            broker.Attach(link);
            return new Done(callback, state);
        }

        public void EndOpenLink(IAsyncResult result) { }
    }

    sealed class Done : IAsyncResult
    {
        public Done(AsyncCallback callback, object state) { AsyncState = state; callback?.Invoke(this); }
        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle => throw new NotSupportedException();
        public bool CompletedSynchronously => true;
        public bool IsCompleted => true;
    }

    void Attach(AmqpLink link)
    {
        var address = link.IsReceiver ? (link.Settings.Target as Target)?.Address : (link.Settings.Source as Source)?.Address;
        string node = EntityPath(address);
        if (node.Length == 0) throw new AmqpException(AmqpErrorCode.InvalidField, "The link has no address.");
        bool requestNode = node == "$cbs" || node.EndsWith("$management", StringComparison.OrdinalIgnoreCase);

        if (link is ReceivingAmqpLink inbound)
        {
            if (requestNode) inbound.RegisterMessageListener(m => OnRequest(inbound, node, m));
            else
            {
                var entity = GetEntity(node);
                inbound.RegisterMessageListener(m => OnPublish(inbound, entity, m));
            }
        }
        else if (link is SendingAmqpLink outbound && requestNode)
        {
            string key = node + "|" + (link.Settings.Target as Target)?.Address;
            lock (sync) replyLinks[key] = outbound;
            outbound.Closed += (_, _) =>
            {
                lock (sync) if (replyLinks.TryGetValue(key, out var l) && l == outbound) replyLinks.Remove(key);
            };
        }
        else if (link is SendingAmqpLink sender)
        {
            var consumer = new Consumer(GetEntity(node), sender);
            lock (sync) consumers.Add(consumer);
            sender.RegisterCreditListener((_, _, _) => Kick());
            sender.RegisterDispositionListener(d => OnDisposition(consumer, d));
            sender.Closed += (_, _) => OnConsumerClosed(consumer);
            Kick();
        }
    }

    static string EntityPath(Address? address)
    {
        string path = address?.ToString() ?? "";
        if (Uri.TryCreate(path, UriKind.Absolute, out var uri) && uri.Scheme is "amqps" or "amqp" or "sb")
            path = Uri.UnescapeDataString(uri.AbsolutePath);
        return path.Trim('/');
    }

    Entity GetEntity(string name)
    {
        lock (sync)
        {
            if (!entities.TryGetValue(name, out var entity))
            {
                // An unknown name creates a queue on the spot. Azure Service Bus instead refuses a
                // link to an entity that does not exist.
                entities[name] = entity = new Entity(name);
                Log($"queue '{name}' created");
            }
            return entity;
        }
    }

    // ---- sending side: messages from clients ----

    void OnPublish(ReceivingAmqpLink link, Entity entity, AmqpMessage message)
    {
        try
        {
            lock (sync) Enqueue(entity, Encode(SectionsOf(message)));
            link.DisposeMessage(message, AmqpConstants.AcceptedOutcome, true, message.Batchable);
        }
        catch (Exception ex)
        {
            link.DisposeMessage(message, new Rejected { Error = Error.FromException(ex) }, true, false);
        }
        finally { message.Dispose(); }
        Kick();
    }

    void Enqueue(Entity entity, byte[] raw)   // caller holds sync
    {
        // Messages never expire here: a time to live set by the sender is stored but not enforced.
        // Azure Service Bus removes or dead-letters expired messages.
        var msg = new Msg(entity, raw, ++lastSequence);
        entity.Messages.Add(msg);
        Log($"'{entity.Name}': message #{msg.Sequence} enqueued");
    }

    static AmqpMessage Decode(byte[] raw)
        => AmqpMessage.CreateAmqpStreamMessage(new BufferListStream(new[] { new ArraySegment<byte>(raw) }), true);

    // ---- receiving side: deliveries to clients, within their link credit ----

    void Kick()
    {
        lock (sync)
        {
            if (pumping) { pumpAgain = true; return; }
            pumping = true;
        }
        ThreadPool.QueueUserWorkItem(_ => Pump());
    }

    void Pump()   // one pump at a time, so that a link's credit is not handed out twice
    {
        while (true)
        {
            lock (sync) pumpAgain = false;
            try { while (PumpPass()) { } }
            catch (Exception ex) { Log("delivery failed: " + ex.Message); }
            lock (sync)
                if (!pumpAgain) { pumping = false; return; }
        }
    }

    bool PumpPass()   // at most one message to each consumer with credit left; true if any was sent
    {
        bool sent = false;
        Consumer[] all;
        lock (sync) all = consumers.ToArray();
        foreach (var c in all)
        {
            if (c.Link.State != AmqpObjectState.Opened || c.Link.LinkCredit <= c.Link.Available) continue;
            AmqpMessage message;
            Guid token;
            lock (sync)
            {
                var now = DateTime.UtcNow;
                // The oldest unlocked message goes out at once, because a scheduled enqueue time
                // annotation is not honoured. Azure Service Bus holds such a message until that
                // time.
                var m = c.Closed ? null : c.Entity.Messages.FirstOrDefault(x => x.Holder == null);
                if (m == null) continue;
                token = m.LockToken = Guid.NewGuid();
                m.LockedUntil = now + LockDuration;
                if (c.Link.Settings.SettleType == SettleMode.SettleOnSend) c.Entity.Messages.Remove(m);
                else { m.Holder = c; locked[token] = m; }
                message = Build(m);
            }
            c.Link.SendMessageNoWait(message, new ArraySegment<byte>(token.ToByteArray()), AmqpConstants.NullBinary);
            sent = true;
        }
        return sent;
    }

    static AmqpMessage Build(Msg m)   // the stored message plus this delivery's header and annotations
    {
        var src = Decode(m.Raw);
        bool Has(SectionFlag f) => (src.Sections & f) != 0;
        var header = Has(SectionFlag.Header) ? src.Header : new Header();
        header.DeliveryCount = m.Attempts;
        var annotations = Has(SectionFlag.MessageAnnotations) ? src.MessageAnnotations : new MessageAnnotations();
        annotations.Map["x-opt-locked-until"] = m.LockedUntil;
        annotations.Map["x-opt-enqueued-time"] = m.EnqueuedAt;
        annotations.Map["x-opt-sequence-number"] = m.Sequence;
        if (m.DeadLetterSource != null) annotations.Map["x-opt-deadletter-source"] = m.DeadLetterSource;
        var properties = Has(SectionFlag.ApplicationProperties) ? src.ApplicationProperties : new ApplicationProperties();
        foreach (var pair in m.ExtraProperties) properties.Map[pair.Key] = pair.Value;

        var sections = new List<AmqpDescribed> { header, annotations };
        sections.AddRange(SectionsOf(src).Where(s => s is not (Header or MessageAnnotations or ApplicationProperties)));
        if (properties.Map.Count > 0) sections.Insert(Has(SectionFlag.Properties) ? 3 : 2, properties);
        var payload = new ArraySegment<byte>(Encode(sections));
        return AmqpMessage.CreateOutputMessage(new BufferListStream(new[] { payload }), true);
    }

    static List<AmqpDescribed> SectionsOf(AmqpMessage m)   // all but delivery annotations, in wire order
    {
        bool Has(SectionFlag f) => (m.Sections & f) != 0;
        var sections = new List<AmqpDescribed>();
        if (Has(SectionFlag.Header)) sections.Add(m.Header);
        if (Has(SectionFlag.MessageAnnotations)) sections.Add(m.MessageAnnotations);
        if (Has(SectionFlag.Properties)) sections.Add(m.Properties);
        if (Has(SectionFlag.ApplicationProperties)) sections.Add(m.ApplicationProperties);
        if (Has(SectionFlag.Data)) sections.AddRange(m.DataBody);
        if (Has(SectionFlag.AmqpSequence)) sections.AddRange(m.SequenceBody);
        if (Has(SectionFlag.AmqpValue)) sections.Add(m.ValueBody);
        if (Has(SectionFlag.Footer)) sections.Add(m.Footer);
        return sections;
    }

    static byte[] Encode(List<AmqpDescribed> sections)
    {
        var buffer = new ByteBuffer(sections.Sum(AmqpCodec.GetSerializableEncodeSize), false);
        foreach (var section in sections) AmqpCodec.EncodeSerializable(section, buffer);
        return buffer.Buffer.AsSpan(buffer.Offset, buffer.Length).ToArray();
    }

    void OnDisposition(Consumer consumer, Delivery delivery)
    {
        if (delivery.State is not Outcome outcome) return;   // e.g. Received: not final yet
        Outcome reply = AmqpConstants.AcceptedOutcome;
        lock (sync)
        {
            var tag = delivery.DeliveryTag;
            if (tag.Count == 16 && locked.TryGetValue(new Guid(tag.AsSpan()), out var m) && m.Holder == consumer)
                Settle(m, outcome);
            else
                reply = new Rejected { Error = new Error { Condition = AmqpErrorCode.NotFound,
                    Description = "The lock supplied is invalid: it expired, or the message was already settled." } };
        }
        if (!delivery.Settled) consumer.Link.DisposeDelivery(delivery, true, reply);
        Kick();
    }

    void Settle(Msg m, Outcome outcome)   // caller holds sync
    {
        switch (outcome)
        {
            case Accepted:
                Release(m);
                m.Home.Messages.Remove(m);
                Log($"'{m.Home.Name}': message #{m.Sequence} completed");
                break;
            case Rejected rejected:
                Release(m);
                Merge(m, rejected.Error?.Info);
                DeadLetter(m);
                break;
            case Modified modified:
                Merge(m, modified.MessageAnnotations);
                Log($"'{m.Home.Name}': message #{m.Sequence} abandoned");
                Unlock(m);
                break;
            default:   // Released
                Unlock(m);
                break;
        }
    }

    static void Merge(Msg m, Fields? fields)
    {
        if (fields == null) return;
        foreach (var pair in fields) m.ExtraProperties[pair.Key.Key.ToString()!] = pair.Value;
    }

    void Release(Msg m)   // drops the lock; caller holds sync
    {
        locked.Remove(m.LockToken);
        m.Holder = null;
    }

    void Unlock(Msg m)   // the delivery failed: available again; caller holds sync
    {
        Release(m);
        // There is no maximum delivery count, so a message can come back without limit. Azure
        // Service Bus dead-letters it after MaxDeliveryCount deliveries, ten by default.
        m.Attempts++;
    }

    void DeadLetter(Msg m)   // caller holds sync
    {
        if (m.Home.IsDeadLetter) return;   // a dead-lettered message stays where it is
        m.Home.Messages.Remove(m);
        m.DeadLetterSource = m.Home.Name;
        m.Home = GetEntity(m.Home.Name + DeadLetterSuffix);
        m.Home.Messages.Add(m);
        Log($"'{m.DeadLetterSource}': message #{m.Sequence} dead-lettered");
    }

    void OnConsumerClosed(Consumer consumer)
    {
        lock (sync)
        {
            consumer.Closed = true;
            consumers.Remove(consumer);
            foreach (var m in locked.Values.Where(x => x.Holder == consumer).ToList()) Unlock(m);
        }
        Kick();
    }

    void Sweep()   // every second: expired locks
    {
        var now = DateTime.UtcNow;
        lock (sync)
            foreach (var m in locked.Values.Where(x => x.LockedUntil <= now).ToList()) Unlock(m);
        Kick();
    }

    // ---- request/response nodes: $cbs and {entity}/$management ----

    void OnRequest(ReceivingAmqpLink link, string node, AmqpMessage request)
    {
        link.DisposeMessage(request, AmqpConstants.AcceptedOutcome, true, false);
        AmqpMessage reply;
        try
        {
            reply = node != "$cbs" ? Manage(request)
                : TokenValid(request.ValueBody?.Value as string)
                    ? Status(AmqpMessage.Create(), "status-code", 202, "status-description", "Accepted")
                    : Status(AmqpMessage.Create(), "status-code", 401, "status-description", "InvalidSignature: the token's key name, signature or expiry is wrong");
        }
        catch (Exception ex)
        {
            reply = Status(AmqpMessage.Create(), "statusCode", 500, "statusDescription", ex.Message);
        }
        reply.Properties.CorrelationId = request.Properties.MessageId;
        SendingAmqpLink? replyLink;
        lock (sync) replyLinks.TryGetValue(node + "|" + request.Properties.ReplyTo, out replyLink);
        request.Dispose();
        if (replyLink == null) Log($"no reply link for a request to '{node}'");
        else replyLink.SendMessageNoWait(reply, new ArraySegment<byte>(Guid.NewGuid().ToByteArray()), AmqpConstants.NullBinary);
    }

    /// <summary>A SAS signed with the UTF-8 bytes of the configured key, over sr as sent.</summary>
    bool TokenValid(string? token) =>
        Routes.SasValid(token, config.KeyName, () => Encoding.UTF8.GetBytes(config.Key), sr => [sr]);

    AmqpMessage Manage(AmqpMessage request)
    {
        string? operation = request.ApplicationProperties?.Map["operation"]?.ToString();
        if (operation == "com.microsoft:renew-lock"
            && request.ValueBody?.Value is AmqpMap body && body[new MapKey("lock-tokens")] is Guid[] tokens)
        {
            var expirations = new DateTime[tokens.Length];
            lock (sync)
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    if (!locked.TryGetValue(tokens[i], out var m))
                    {
                        var lost = Status(AmqpMessage.Create(), "statusCode", 410, "statusDescription", "The lock supplied is invalid.");
                        lost.ApplicationProperties.Map["errorCondition"] = new AmqpSymbol("com.microsoft:message-lock-lost");
                        return lost;
                    }
                    expirations[i] = m.LockedUntil = DateTime.UtcNow + LockDuration;
                }
            }
            var reply = AmqpMessage.Create(new AmqpValue { Value = new AmqpMap { [new MapKey("expirations")] = expirations } });
            return Status(reply, "statusCode", 200, "statusDescription", "OK");
        }
        return Status(AmqpMessage.Create(), "statusCode", 501, "statusDescription",
            $"The operation '{operation}' is not supported by this stand-in.");
    }

    static AmqpMessage Status(AmqpMessage reply, string codeName, int code, string descriptionName, string description)
    {
        reply.ApplicationProperties = new ApplicationProperties();
        reply.ApplicationProperties.Map[codeName] = code;
        reply.ApplicationProperties.Map[descriptionName] = description;
        return reply;
    }

    static void Log(string text) => Console.WriteLine($"[servicebus] {text}");
}
