namespace Kelpie.Abstractions.Models;

/// <summary>
/// A KelpieBody that also names the filter type.
/// </summary>
public class KelpieFilterBody : KelpieBody
{
    public string? FilterAssemblieName { get; set; }

    public string? FilterFullName { get; set; }

    public KelpieFilterBody(){}

    public KelpieFilterBody(Type type, Type typeFilter) : base(type)
    {
        FilterAssemblieName = typeFilter.Assembly.FullName;
        FilterFullName = typeFilter.FullName;
    }
}
