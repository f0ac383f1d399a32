// Engine stand-in: the space a Transform moves in.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
