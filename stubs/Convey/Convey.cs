// Stand-in for the Convey packages, served by no registry here; an in-process bus replaces RabbitMQ.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Convey
{
    public static class ConveyExtensions
    {
        /// <summary>
        /// This stub returns the collection unchanged, whereas Convey's AddConvey returns a builder
        /// used for further registration.
        /// </summary>
        public static IServiceCollection AddConvey(this IServiceCollection services) => services;

        public static IServiceProvider Build(this IServiceCollection services) => services.BuildServiceProvider();

        public static IApplicationBuilder UseConvey(this IApplicationBuilder app) => app;
    }
}

namespace Convey.CQRS.Events
{
    public interface IEvent
    {
    }

    public interface IEventHandler<in TEvent>
    {
        Task HandleAsync(TEvent @event, CancellationToken cancellationToken = default);
    }

    public static class Extensions
    {
        public static IServiceCollection AddEventHandlers(this IServiceCollection services) =>
            services.Scan(scan => scan.FromAssemblies(AppDomain.CurrentDomain.GetAssemblies())
                .AddClasses(classes => classes.AssignableTo(typeof(IEventHandler<>)))
                .AsImplementedInterfaces()
                .WithTransientLifetime());
    }
}

namespace Convey.MessageBrokers
{
    public interface IBusPublisher
    {
        Task PublishAsync<T>(T message, string messageId = null, object messageContext = null);
    }

    public interface IBusSubscriber
    {
        IBusSubscriber Subscribe<T>(Func<IServiceProvider, T, object, Task> handle);
    }
}

namespace Convey.MessageBrokers.RabbitMQ
{
    public static class Extensions
    {
        public static IServiceCollection AddRabbitMq(this IServiceCollection services) =>
            services.AddSingleton<IBusPublisher, InProcessBus>();

        public static IBusSubscriber UseRabbitMq(this IApplicationBuilder app) =>
            (IBusSubscriber)app.ApplicationServices.GetRequiredService<IBusPublisher>();
    }

    public class InProcessBus : IBusPublisher, IBusSubscriber
    {
        private readonly List<Delegate> _handlers = new();
        private readonly IServiceProvider _serviceProvider;

        public InProcessBus(IServiceProvider serviceProvider) => _serviceProvider = serviceProvider;

        public IBusSubscriber Subscribe<T>(Func<IServiceProvider, T, object, Task> handle)
        {
            _handlers.Add(handle);
            return this;
        }

        /// <summary>
        /// Unlike Convey's RabbitMQ publisher, which hands the message to the broker, this awaits
        /// each matching subscriber in turn before returning, uses the root provider and ignores
        /// messageId.
        /// </summary>
        public async Task PublishAsync<T>(T message, string messageId = null, object messageContext = null)
        {
            foreach (var handle in _handlers.OfType<Func<IServiceProvider, T, object, Task>>())
            {
                await handle(_serviceProvider, message, messageContext);
            }
        }
    }
}
