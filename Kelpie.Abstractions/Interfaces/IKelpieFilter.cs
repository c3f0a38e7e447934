namespace Kelpie.Abstractions.Interfaces;

/// <summary>
/// Marks a caller's filter type, whose properties select the records to read or delete.
/// </summary>
public interface IKelpieFilter
{
}
