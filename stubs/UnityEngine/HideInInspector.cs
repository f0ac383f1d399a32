// Engine stand-in: marks a saved field that the inspector doesn't show; a built scene leaves it
// empty for code to fill, and Instantiate copies it.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
