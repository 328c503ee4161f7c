/*
 * Defines the metadata each integration event exposes, with JsonInclude so that System.Text.Json
 * serializes these interface properties.
 */
using Convey.CQRS.Events;
using System.Text.Json.Serialization;

namespace GALREVAN.Framework.Messaging
{
    public interface IIntegrationEvent : IEvent
    {
        [JsonInclude]
        Guid ApplicationId { get; }
        
        [JsonInclude]
        Guid EventId { get; }
        
        [JsonInclude]
        DateTime CreationDate { get; }
        
        [JsonInclude]
        string EventType { get; }
    }
}
