// Stand-in for Hydra.Http, which no registry serves: a JSON request body.
using System.Text;
using System.Text.Json;

namespace Hydra.Http.Body;

/// <summary>
/// JSON content written from the value's runtime type, so properties of a value held as object are kept.
/// </summary>
public class JsonBody(object value)
    : StringContent(JsonSerializer.Serialize(value, value.GetType(), JsonSerializerOptions.Web), Encoding.UTF8, "application/json");
