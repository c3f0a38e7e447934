namespace Kelpie.Abstractions.Models;

/// <summary>
/// The body of every request: names the record type, so the server can tell which type it is for.
/// </summary>
public class KelpieBody
{
    public string? AssemblieName { get; set; }

    public string? FullName { get; set; }

    public KelpieBody(){}

    public KelpieBody(Type type)
    {
        AssemblieName = type.Assembly.FullName;
        FullName = type.FullName;
    }
}
