/*
 * Starts a web host set up for Convey messaging, subscribes to PersonaCreated, then publishes one
 * such event per command-line argument through IBusPublisher and stops the host.
 */
#:sdk Microsoft.NET.Sdk.Web
#:project ../src/GALREVAN.Persona.Service/GALREVAN.Framework.Convey

using Convey.MessageBrokers;
using GALREVAN.Framework.Messaging;

var builder = WebApplication.CreateBuilder();
builder.Services.AddConveyMessaging();
await using var app = builder.Build();
app.UseConveySubscriber().SubscribeIntegrationEvent<PersonaCreated>();
// Port 0 lets the OS pick a free port, so StartAsync does not fail when a fixed port is already
// taken.
app.Urls.Add("http://127.0.0.1:0");
await app.StartAsync();

var publisher = app.Services.GetRequiredService<IBusPublisher>();
foreach (var name in args)
{
    // Each event gets fresh application and event ids and the current UTC time, and EventType
    // holds the record's name.
    var @event = new PersonaCreated(name, Guid.NewGuid(), Guid.NewGuid(), DateTime.UtcNow, nameof(PersonaCreated));
    await publisher.PublishAsync(@event, new { CorrelationId = Guid.NewGuid() });
}

await app.StopAsync();

public record PersonaCreated(string Name, Guid ApplicationId, Guid EventId, DateTime CreationDate, string EventType)
    : IIntegrationEvent;

public class PersonaCreatedHandler : BaseIntegrationEventHandler<PersonaCreated>
{
    public PersonaCreatedHandler(ILogger<BaseIntegrationEventHandler<PersonaCreated>> logger) : base(logger)
    {
    }

    public override Task HandleAsync(PersonaCreated e, CancellationToken cancellationToken)
    {
        Logger.LogInformation("Persona {Name} created", e.Name);
        return Task.CompletedTask;
    }
}
