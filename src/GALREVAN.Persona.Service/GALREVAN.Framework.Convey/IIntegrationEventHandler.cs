/*
 * Narrows Convey's event handler to reference types that implement IIntegrationEvent, adding no
 * members of its own.
 */
using Convey.CQRS.Events;

namespace GALREVAN.Framework.Messaging
{
    public interface IIntegrationEventHandler<in TIntegrationEvent> : IEventHandler<TIntegrationEvent>
        where TIntegrationEvent : class, IIntegrationEvent
    {
    }
}
