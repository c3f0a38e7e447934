/*
 * Request body for filtered reads and deletes: the data and filter types go to the base, and the
 * filter object is kept here.
 */
using Kelpie.Abstractions.Interfaces;
using Kelpie.Abstractions.Models;

namespace Kelpie.Client.Dto;

internal class KelpieFilterClientBody : KelpieFilterBody
{
    public object? Filter { get; set; }
    
    public KelpieFilterClientBody(){}

    internal KelpieFilterClientBody(Type type, Type typeFilter, IKelpieFilter filter) : base(type, typeFilter)
    {
        Filter = filter;
    }
}
