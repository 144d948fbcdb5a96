/*
 * Registers the application's service classes for dependency injection as scoped, so each request
 * scope gets one shared instance of each.
 */
using Elojegyzes.AsyncServices;
using Microsoft.Extensions.DependencyInjection;


namespace Elojegyzes.Bll.ServiceRegistration
{
    public static class FeszServiceRegistration
    {
        /// <summary>
        /// Returns the same collection so that further registrations can be chained onto the call.
        /// </summary>
        public static IServiceCollection AddFeszServices(this IServiceCollection services)
        {
            services.AddScoped<FESZService>();
            services.AddScoped<FESZServiceAsync>();
            services.AddScoped<BetegserviceAsync>();
            services.AddScoped<EgysegService>();
            services.AddScoped<DocumentServiceAsync>();
            services.AddScoped<ListsService>();
            services.AddScoped<AdminServiceAsync>();
            services.AddScoped<BeosztasAsyncService>();

            return services;
        }
    }
}
