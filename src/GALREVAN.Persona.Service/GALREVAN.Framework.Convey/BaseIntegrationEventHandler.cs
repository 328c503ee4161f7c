/*
 * Abstract base for integration event handlers that keeps an injected logger for subclasses and
 * leaves HandleAsync, which gets the event and a cancellation token, to each subclass.
 */
using Microsoft.Extensions.Logging;

namespace GALREVAN.Framework.Messaging
{
    public abstract class BaseIntegrationEventHandler<TIntegrationEvent> : IIntegrationEventHandler<TIntegrationEvent>
        where TIntegrationEvent : class, IIntegrationEvent
    {
        protected readonly ILogger<BaseIntegrationEventHandler<TIntegrationEvent>> Logger;

        protected BaseIntegrationEventHandler(ILogger<BaseIntegrationEventHandler<TIntegrationEvent>> logger) =>
            Logger = logger;

        public abstract Task HandleAsync(TIntegrationEvent e, CancellationToken cancellationToken);
    }
}
