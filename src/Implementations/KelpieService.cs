/*
 * Implements IKelpieService as an HTTP client: each method builds a JSON body naming the data type
 * and sends it to a route made from that type's assembly and name. Every method refuses a non-null
 * ClaimsPrincipal before building any request, and every response passes through
 * EnsureSuccessStatusCode, so a non-success status throws. All calls share the injected
 * HttpClient, whose BaseAddress must be set. Create returns the response text, both reads
 * deserialize JSON, and update and deletes return nothing.
 */
using System.Net.Http;
using System.Security.Claims;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;
using Kelpie.Abstractions.Interfaces;
using Kelpie.Abstractions.Models;
using Kelpie.Client.Dto;

namespace Kelpie.Client.Implementations;

public class KelpieService(HttpClient httpClient) : IKelpieService
{
    public virtual async Task<string> Create<T>(
        T data,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData
    {
        // Any principal, even an empty one, is refused; only the default null lets the call go
        // ahead.
        if (claimsPrincipal != null)
        {
            throw new NotSupportedException("ClaimsPrincipal Not Supported");
        }
        
        KelpieDataClientBody kelpieBody = new(typeof(T), data);
        
        // Appends Create after the api/Kelpie/assembly/type segments from GetBaseBuilder and uses
        // PUT.
        RequestBuilder builder = GetBaseBuilder<T>().SetMethod(HttpMethod.Put).AddPath("Create")
            .SetBody(new JsonBody(kelpieBody));
        
        // The response body comes back as raw text and is not parsed as JSON.
        return await (await httpClient.SendAsync(builder.Build(), cancellationToken)).EnsureSuccessStatusCode()
            .ReadContentAsString(cancellationToken);
    }

    public virtual async Task<T?> Read<T>(
        string id,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : class, IKelpieData
    {
        if (claimsPrincipal != null)
        {
            throw new NotSupportedException("ClaimsPrincipal Not Supported");
        }
        
        // Only the type goes in the body; the id travels as a path segment after Read.
        KelpieBody kelpieBody = new(typeof(T));
        
        RequestBuilder builder = GetBaseBuilder<T>().SetMethod(HttpMethod.Post).AddPath("Read", id)
            .SetBody(new JsonBody(kelpieBody));

        // The result type is nullable T, so callers must handle a null item.
        return await (await httpClient.SendAsync(builder.Build(), cancellationToken)).EnsureSuccessStatusCode()
            .ReadJsonContent<T?>(cancellationToken);
    }

    public virtual async Task<PaginationContainer<T>?> Read<T, TFilter>(
        TFilter filter,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : class, IKelpieData
        where TFilter : IKelpieFilter
    {
        if (claimsPrincipal != null)
        {
            throw new NotSupportedException("ClaimsPrincipal Not Supported");
        }
        
        // filter.GetType() records the runtime type, which differs from TFilter when TFilter is an
        // interface or base type; a null filter throws here.
        KelpieFilterClientBody kelpieBody = new(typeof(T), filter.GetType(), filter);

        // This uses the same Read segment as the id overload but has no id after it; the filter
        // body tells the two requests apart.
        RequestBuilder builder = GetBaseBuilder<T>().SetMethod(HttpMethod.Post).AddPath("Read")
            .SetBody(new JsonBody(kelpieBody));

        // The result is a page container of T rather than a single item.
        return await (await httpClient.SendAsync(builder.Build(), cancellationToken)).EnsureSuccessStatusCode()
            .ReadJsonContent<PaginationContainer<T>?>(cancellationToken);
    }

    public virtual async Task Update<T>(
        T data,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData
    {
        if (claimsPrincipal != null)
        {
            throw new NotSupportedException("ClaimsPrincipal Not Supported");
        }

        // The whole object is sent, and the server is left to find the record from the data
        // itself.
        KelpieDataClientBody kelpieBody = new(typeof(T), data);

        // Only the status is checked, and any response body is ignored.
        RequestBuilder builder = GetBaseBuilder<T>().SetMethod(HttpMethod.Patch).AddPath("Update")
            .SetBody(new JsonBody(kelpieBody));

        (await httpClient.SendAsync(builder.Build(), cancellationToken)).EnsureSuccessStatusCode();
    }

    public virtual async Task Delete<T>(
        string id,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData
    {
        if (claimsPrincipal != null)
        {
            throw new NotSupportedException("ClaimsPrincipal Not Supported");
        }
        
        KelpieBody kelpieBody = new(typeof(T));

        // This DELETE carries a JSON body as well as the id in the path.
        RequestBuilder builder = GetBaseBuilder<T>().SetMethod(HttpMethod.Delete).AddPath("Delete", id)
            .SetBody(new JsonBody(kelpieBody));

        (await httpClient.SendAsync(builder.Build(), cancellationToken)).EnsureSuccessStatusCode();
    }

    public virtual async Task Delete<T, TFilter>(
        TFilter filter,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData
        where TFilter : IKelpieFilter
    {
        if (claimsPrincipal != null)
        {
            throw new NotSupportedException("ClaimsPrincipal Not Supported");
        }

        // As with the filtered read, the body records the runtime filter type next to the data
        // type.
        KelpieFilterClientBody kelpieBody = new(typeof(T), filter.GetType(), filter);

        RequestBuilder builder = GetBaseBuilder<T>().SetMethod(HttpMethod.Delete).AddPath("Delete")
            .SetBody(new JsonBody(kelpieBody));

        (await httpClient.SendAsync(builder.Build(), cancellationToken)).EnsureSuccessStatusCode();
    }
    
    private RequestBuilder GetBaseBuilder<T>() where T : IKelpieData
    {
        // This is the simple assembly name; the ! only suppresses the nullable warning.
        string assemblyName = typeof(T).Assembly.GetName().Name!;
        // This is only the short type name, so a generic type such as List<int> gives List`1 and
        // the generic arguments do not reach the route.
        string typeName = typeof(T).Name;
        
        // A null BaseAddress is not checked here; the ! only silences the compiler.
        return RequestBuilder.Create(httpClient.BaseAddress!)
            .AddPath("api", "Kelpie", assemblyName, typeName);
    }
}
