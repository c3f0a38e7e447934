/*
 * Declares the generic operations that create, read, update and delete caller records whose types
 * are marked IKelpieData. Each operation takes an optional ClaimsPrincipal and a cancellation
 * token. Reads and deletes come in two forms: by id, or by a filter type marked IKelpieFilter. A
 * filtered read wraps its records in a PaginationContainer.
 */
using System.Security.Claims;
using Kelpie.Abstractions.Models;

namespace Kelpie.Abstractions.Interfaces;

public interface IKelpieService
{
    /// <summary>
    /// Stores a new record and gives back its id.
    /// </summary>
    Task<string> Create<T>(
        T data,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData;

    /// <summary>
    /// Gives the record with this id, or null when there is none.
    /// </summary>
    Task<T?> Read<T>(
        string id,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : class, IKelpieData;

    /// <summary>
    /// Gives the records that the filter's properties select, wrapped in a PaginationContainer; the
    /// result type allows null.
    /// </summary>
    Task<PaginationContainer<T>?> Read<T, TFilter>(
        TFilter filter,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : class, IKelpieData
        where TFilter : IKelpieFilter;

    /// <summary>
    /// Takes no id argument, so the record to replace must be named by the id inside data, as the
    /// example's Fish(eel, ...) does.
    /// </summary>
    Task Update<T>(
        T data,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData;

    Task Delete<T>(
        string id,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData;

    /// <summary>
    /// Removes the records that the filter selects, rather than one record named by id.
    /// </summary>
    Task Delete<T, TFilter>(
        TFilter filter,
        ClaimsPrincipal claimsPrincipal = null!,
        CancellationToken cancellationToken = default)
        where T : IKelpieData
        where TFilter : IKelpieFilter;
}
