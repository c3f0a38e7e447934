/*
 * Attaches a filter to a request: its assembly and full type names go into URL parameters, and its
 * serialized state goes into a JSON body.
 */
using Hydra.Http;
using Hydra.Http.Body;
using Kelpie.Abstractions.Interfaces;
using System.Text.Json;

namespace Kelpie.Client.Implementations;

internal static class RequestBuilderExtent
{
    public static RequestBuilder AddFilter<TFilter>(this RequestBuilder builder, TFilter filter) where TFilter : IKelpieFilter
    {
        var filterAssemblieName = filter.GetType().Assembly.FullName;
        var filterFullName = filter.GetType().FullName;
        // Serializing as object makes System.Text.Json use the runtime type, so all the concrete
        // filter's public properties are written, not just the interface's.
        var body = JsonSerializer.Serialize<object>(filter);
        return builder.AddUrlParameters("filterAssemblieName", filterAssemblieName)
                    .AddUrlParameters("filterFullName", filterFullName)
                    .SetBody(new JsonBody(body));
    }
}
