// Stand-in for Hydra.Http, which no registry serves: just the request builder that Kelpie.Client calls.
using Hydra.Http.Body;

namespace Hydra.Http;

/// <summary>
/// Builds an HttpRequestMessage from a base address, escaped path segments and query parameters.
/// </summary>
public class RequestBuilder
{
    private readonly Uri baseAddress;
    private readonly List<string> segments = [];
    private readonly List<string> parameters = [];
    private HttpMethod method = HttpMethod.Get;
    private JsonBody? body;

    private RequestBuilder(Uri baseAddress)
    {
        this.baseAddress = baseAddress;
    }

    public static RequestBuilder Create(Uri baseAddress)
    {
        return new RequestBuilder(baseAddress);
    }

    public RequestBuilder SetMethod(HttpMethod method)
    {
        this.method = method;
        return this;
    }

    public RequestBuilder AddPath(params string[] path)
    {
        segments.AddRange(path.Select(Uri.EscapeDataString));
        return this;
    }

    public RequestBuilder AddUrlParameters(string name, string? value)
    {
        parameters.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value ?? ""));
        return this;
    }

    public RequestBuilder SetBody(JsonBody body)
    {
        this.body = body;
        return this;
    }

    public HttpRequestMessage Build()
    {
        string query = parameters.Count == 0 ? "" : "?" + string.Join("&", parameters);
        Uri uri = new(baseAddress.AbsoluteUri.TrimEnd('/') + "/" + string.Join("/", segments) + query);
        return new HttpRequestMessage(method, uri) { Content = body };
    }
}
