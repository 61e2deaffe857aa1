// Stand-in for Unity's RPC attribute: marks the methods NetworkView.RPC and the host's remote peer may call.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute
    {
    }
}
