namespace Kelpie.Abstractions.Interfaces;

/// <summary>
/// Marks a caller's record type that IKelpieService stores.
/// </summary>
public interface IKelpieData
{
}
