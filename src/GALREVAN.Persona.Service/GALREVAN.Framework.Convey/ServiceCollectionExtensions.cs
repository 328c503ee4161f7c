/*
 * Registers Convey, its event handlers and RabbitMQ, then builds and returns a service provider;
 * the app-side method starts Convey in the pipeline.
 */
using Convey;
using Convey.CQRS.Events;
using Convey.MessageBrokers;
using Convey.MessageBrokers.RabbitMQ;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Framework.Messaging
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceProvider AddConveyMessaging(this IServiceCollection services) =>
            services
                .AddConvey()
                .AddEventHandlers()
                .AddRabbitMq()
                .Build();

        /// <summary>
        /// Returns the RabbitMQ subscriber, on which SubscribeIntegrationEvent can be chained for
        /// each event type.
        /// </summary>
        public static IBusSubscriber UseConveySubscriber(this IApplicationBuilder app) => app.UseConvey().UseRabbitMq();
    }
}
