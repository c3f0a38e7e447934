/*
 * Request body that pairs the target data type, passed to the base, with the object sent by Create
 * and Update.
 */
using Kelpie.Abstractions.Interfaces;
using Kelpie.Abstractions.Models;

namespace Kelpie.Client.Dto;

internal class KelpieDataClientBody : KelpieBody
{
    public object? Data { get; set; }
    
    public KelpieDataClientBody(){}
    
    internal KelpieDataClientBody(Type type, IKelpieData data) : base(type)
    {
        this.Data = data;
    }
}
