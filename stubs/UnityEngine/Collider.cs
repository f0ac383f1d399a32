// Engine stand-in: the part of an object that touches hit; a disabled collider takes no touch.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
}
