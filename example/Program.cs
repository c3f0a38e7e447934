// Runs each Kelpie.Client call against the Kelpie server at the first argument's address.
using Kelpie.Abstractions.Interfaces;
using Kelpie.Client.Extents;
using Microsoft.Extensions.DependencyInjection;

ServiceCollection services = new();
// The first command-line argument is the server's base address; with no argument, args[0] throws
// before any call is made.
services.AddScoped(_ => new HttpClient { BaseAddress = new Uri(args[0]) });
services.RegisterKelpieService();
using IServiceScope scope = services.BuildServiceProvider().CreateScope();
IKelpieService kelpie = scope.ServiceProvider.GetRequiredService<IKelpieService>();

// Id is passed as null because Create gives back the id the record is stored under.
string cod = await kelpie.Create(new Fish(null, "cod", "grey"));
string eel = await kelpie.Create(new Fish(null, "eel", "grey"));
Console.WriteLine($"Created {cod} and {eel}");
Console.WriteLine($"Read {cod}: {await kelpie.Read<Fish>(cod)}");
Console.WriteLine($"Grey: {(await kelpie.Read<Fish, FishFilter>(new(null, "grey")))!.Items.Count} items");
// The id inside the record picks which record to replace; only the colour differs from what was
// created.
await kelpie.Update(new Fish(eel, "eel", "black"));
Console.WriteLine($"Updated {eel}: {await kelpie.Read<Fish>(eel)}");
await kelpie.Delete<Fish>(cod);
Console.WriteLine($"Deleted {cod}, read gives null: {await kelpie.Read<Fish>(cod) is null}");
// The filter names only the eel and leaves Colour null; the next line counts black records to show
// whether the updated eel was removed.
await kelpie.Delete<Fish, FishFilter>(new("eel", null));
Console.WriteLine($"Deleted eels; black: {(await kelpie.Read<Fish, FishFilter>(new(null, "black")))!.Items.Count} items");

record Fish(string? Id, string Name, string Colour) : IKelpieData;

record FishFilter(string? Name, string? Colour) : IKelpieFilter;
