/*
 * Extends the Convey bus types: one method forwards a publish with a message context, the other
 * subscribes an event type and sends each received event to a handler resolved from DI.
 */
using Convey.MessageBrokers;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Framework.Messaging
{
    public static class BusPublisherExtensions
    {
        public static Task PublishAsync<TEvent>(this IBusPublisher busPublisher, TEvent @event, object messageContext)
            where TEvent : class, IIntegrationEvent =>
            busPublisher.PublishAsync(@event, messageContext: messageContext);

        public static IBusSubscriber SubscribeIntegrationEvent<T>(this IBusSubscriber busSubscriber)
            where T : class, IIntegrationEvent =>
            busSubscriber
                .Subscribe<T>(async (serviceProvider, @event, _) =>
                {
                    // A new scope for each message keeps the handler's scoped dependencies tied to
                    // that one event, and they are disposed with it.
                    using var scope = serviceProvider.CreateScope();

                    // Throws if no handler for T is registered, and passes default, so no
                    // cancellation is ever requested.
                    await scope.ServiceProvider
                        .GetRequiredService<IIntegrationEventHandler<T>>()
                        .HandleAsync(@event, default);
                });
    }
}
