namespace Kelpie.Abstractions.Models;

/// <summary>
/// The records that a filtered read gives back.
/// </summary>
public class PaginationContainer<T>
{
    public List<T> Items { get; set; } = [];
}
