// Stand-in for Hydra.Http, which no registry serves: reads a response's content.
using System.Net.Http.Json;
using System.Text.Json;

namespace Hydra.Http.Extents;

/// <summary>
/// Reads the content whatever the response's status.
/// </summary>
public static class HttpResponseMessageExtent
{
    public static Task<string> ReadContentAsString(this HttpResponseMessage response, CancellationToken cancellationToken)
    {
        return response.Content.ReadAsStringAsync(cancellationToken);
    }

    public static Task<T?> ReadJsonContent<T>(this HttpResponseMessage response, CancellationToken cancellationToken)
    {
        return response.Content.ReadFromJsonAsync<T>(JsonSerializerOptions.Web, cancellationToken);
    }
}
