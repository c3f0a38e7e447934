// Stand-in for the Kelpie server, which can't be had here: keeps records in memory, apart for each
// {assembly}/{type} route, and answers the requests that Kelpie.Client sends.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

WebApplication app = WebApplication.Create(args);
Dictionary<string, Dictionary<string, JsonObject>> store = [];
RouteGroupBuilder kelpie = app.MapGroup("api/Kelpie/{assembly}/{type}");

Dictionary<string, JsonObject> Records(string assembly, string type)
{
    string key = assembly + "/" + type;
    return store.TryGetValue(key, out Dictionary<string, JsonObject>? records) ? records : store[key] = [];
}

// A record matches when each property of the filter that isn't null equals the record's property.
List<string> Matching(Dictionary<string, JsonObject> records, JsonObject body)
{
    JsonObject filter = body["filter"]!.AsObject();
    return records.Where(record => filter.All(property =>
            property.Value is null || JsonNode.DeepEquals(property.Value, record.Value[property.Key])))
        .Select(record => record.Key).ToList();
}

kelpie.MapPut("Create", (string assembly, string type, JsonObject body) =>
{
    string id = Guid.NewGuid().ToString();
    JsonObject data = body["data"]!.AsObject();
    data["id"] = id;
    lock (store)
    {
        Records(assembly, type)[id] = data;
    }
    return id;
});

kelpie.MapPost("Read/{id}", (string assembly, string type, string id) =>
{
    lock (store)
    {
        // Written by hand, since Results.Json writes nothing at all for null.
        return Results.Text(Records(assembly, type).GetValueOrDefault(id)?.ToJsonString() ?? "null", "application/json");
    }
});

kelpie.MapPost("Read", (string assembly, string type, JsonObject body) =>
{
    lock (store)
    {
        Dictionary<string, JsonObject> records = Records(assembly, type);
        return Results.Json(new { items = Matching(records, body).Select(id => records[id]).ToList() });
    }
});

kelpie.MapPatch("Update", (string assembly, string type, JsonObject body) =>
{
    JsonObject data = body["data"]!.AsObject();
    string id = (string)data["id"]!;
    lock (store)
    {
        Dictionary<string, JsonObject> records = Records(assembly, type);
        if (records.ContainsKey(id))
        {
            records[id] = data;
        }
    }
});

kelpie.MapDelete("Delete/{id}", (string assembly, string type, string id) =>
{
    lock (store)
    {
        Records(assembly, type).Remove(id);
    }
});

kelpie.MapDelete("Delete", (string assembly, string type, [FromBody] JsonObject body) =>
{
    lock (store)
    {
        Dictionary<string, JsonObject> records = Records(assembly, type);
        Matching(records, body).ForEach(id => records.Remove(id));
    }
});

app.Run();
