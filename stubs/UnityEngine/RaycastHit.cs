// Engine stand-in: where a touch hit an object.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;

        public Collider collider
        {
            get { return transform == null ? null : transform.GetComponent<Collider>(); }
        }
    }
}
