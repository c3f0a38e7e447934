/*
 * Registers KelpieService as the scoped IKelpieService, so the HttpClient taken by its constructor
 * must be resolvable from the same container.
 */
using Kelpie.Abstractions.Interfaces;
using Kelpie.Client.Implementations;
using Microsoft.Extensions.DependencyInjection;

namespace Kelpie.Client.Extents;

public static class ServiceCollectionExtent
{
    public static IServiceCollection RegisterKelpieService(this IServiceCollection services)
    {
        return services.AddScoped<IKelpieService, KelpieService>();
    }
}
