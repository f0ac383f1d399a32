// Engine stand-in: a ray.
namespace UnityEngine
{
    /// <summary>
    /// Assigning direction directly skips normalizing here, unlike Unity, whose setter normalizes
    /// it.
    /// </summary>
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }
}
