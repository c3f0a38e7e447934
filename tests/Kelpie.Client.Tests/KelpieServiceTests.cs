/*
 * Runs IKelpieService, resolved through RegisterKelpieService over an HttpClient from
 * WebApplicationFactory<Program>, against an in-process server, and checks each operation's effect
 * with a later read. The class fixture shares one server across all tests, so each test instance
 * tags its records with a fresh GUID colour and reads back by that colour alone. Two tests cover
 * failures: a non-null ClaimsPrincipal must throw NotSupportedException and store nothing, and an
 * error status must surface as HttpRequestException.
 */
using System.Security.Claims;
using Kelpie.Abstractions.Interfaces;
using Kelpie.Client.Extents;
using Kelpie.Client.Implementations;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Kelpie.Client.Tests;

/// <summary>
/// Positional record equality lets Assert.Equal compare whole records, id included.
/// </summary>
public record Fish(string? Id, string Name, string Colour) : IKelpieData;

/// <summary>
/// A null property leaves that field out of the match, which NamesOfColour relies on to select by
/// colour alone.
/// </summary>
public record FishFilter(string? Name, string? Colour) : IKelpieFilter;

public class KelpieServiceTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> factory;

    private readonly IKelpieService service;

    // Each test's records have a colour of their own, so the tests share the server's store safely.
    private readonly string colour = Guid.NewGuid().ToString();

    /// <summary>
    /// Resolves the service the same way the example does, but factory.CreateClient sends the
    /// requests to the in-process server.
    /// </summary>
    public KelpieServiceTests(WebApplicationFactory<Program> factory)
    {
        this.factory = factory;
        ServiceCollection services = new();
        services.AddScoped(_ => factory.CreateClient());
        services.RegisterKelpieService();
        service = services.BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<IKelpieService>();
    }

    private Task<string> Create(string name)
    {
        return service.Create(new Fish(null, name, colour));
    }

    /// <summary>
    /// Sorts the names so that the assertions don't depend on the order in which the server gives
    /// records back.
    /// </summary>
    private async Task<IEnumerable<string>> NamesOfColour()
    {
        return (await service.Read<Fish, FishFilter>(new(null, colour)))!.Items.Select(fish => fish.Name).Order();
    }

    [Fact]
    public async Task Create_then_read_by_id_gives_the_record()
    {
        string id = await Create("cod");

        // The expected record carries the id that Create returned, so equality checks that the id
        // and every field survive the round trip.
        Assert.Equal(new Fish(id, "cod", colour), await service.Read<Fish>(id));
    }

    [Fact]
    public async Task Read_with_a_filter_gives_only_the_matching_records()
    {
        string id = await Create("cod");
        await Create("eel");
        // Same name but another colour, so this record must be excluded, which shows the filter
        // requires both properties to match.
        await service.Create(new Fish(null, "cod", "other" + colour));

        var found = await service.Read<Fish, FishFilter>(new("cod", colour));

        // Exactly one item is expected: the eel fails on name and the third cod fails on colour.
        Assert.Equal([new Fish(id, "cod", colour)], found!.Items);
    }

    [Fact]
    public async Task Update_changes_what_a_later_read_gives()
    {
        string id = await Create("cod");

        await service.Update(new Fish(id, "ling", colour));

        // The read by the same id gives the new name, so the stored record was replaced in place.
        Assert.Equal(new Fish(id, "ling", colour), await service.Read<Fish>(id));
    }

    [Fact]
    public async Task Delete_by_id_removes_that_record()
    {
        string id = await Create("cod");
        await Create("eel");

        await service.Delete<Fish>(id);

        // A read of a missing id is expected to give null rather than throw, and the next check
        // shows that only that one record went.
        Assert.Null(await service.Read<Fish>(id));
        Assert.Equal(["eel"], await NamesOfColour());
    }

    [Fact]
    public async Task Delete_by_filter_removes_only_the_matching_records()
    {
        await Create("cod");
        // Two records share a name, so the delete must remove every match, not just the first.
        await Create("cod");
        await Create("eel");

        await service.Delete<Fish, FishFilter>(new("cod", colour));

        Assert.Equal(["eel"], await NamesOfColour());
    }

    [Fact]
    public async Task A_call_given_a_ClaimsPrincipal_is_refused_before_a_request()
    {
        // An empty ClaimsPrincipal is enough, since being non-null is what each call is expected
        // to refuse.
        ClaimsPrincipal principal = new();
        Fish fish = new(null, "cod", colour);
        FishFilter filter = new(null, colour);

        await Assert.ThrowsAsync<NotSupportedException>(() => service.Create(fish, principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => service.Read<Fish>("id", principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => service.Read<Fish, FishFilter>(filter, principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => service.Update(fish, principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => service.Delete<Fish>("id", principal));
        await Assert.ThrowsAsync<NotSupportedException>(() => service.Delete<Fish, FishFilter>(filter, principal));
        // No record of this colour exists afterwards, so the refused Create and Update stored
        // nothing.
        Assert.Empty(await NamesOfColour());
    }

    [Fact]
    public async Task A_call_the_server_answers_with_an_error_status_throws()
    {
        // Nothing answers under "none/", so the server gives each call 404.
        KelpieService refused = new(factory.CreateClient(new() { BaseAddress = new("http://localhost/none/") }));
        Fish fish = new("id", "cod", colour);
        FishFilter filter = new(null, colour);

        await Assert.ThrowsAsync<HttpRequestException>(() => refused.Create(fish));
        await Assert.ThrowsAsync<HttpRequestException>(() => refused.Update(fish));
        await Assert.ThrowsAsync<HttpRequestException>(() => refused.Delete<Fish>("id"));
        await Assert.ThrowsAsync<HttpRequestException>(() => refused.Delete<Fish, FishFilter>(filter));
    }
}
