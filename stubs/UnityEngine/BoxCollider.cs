// Engine stand-in: a box that touches hit.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                // Only two opposite corners are enclosed; Unity's bounds cover the whole rotated
                // box.
                b.Encapsulate(transform.TransformPoint(center - size * 0.5f));
                b.Encapsulate(transform.TransformPoint(center + size * 0.5f));
                return b;
            }
        }
    }
}
