// Engine stand-in: an orthographic UI camera over the landscape screen; it draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;
        public float orthographicSize = 1f;
        public bool orthographic = true;
        public float depth;
        public int cullingMask = -1;

        /// <summary>
        /// Any camera found is returned, whatever its tag; Unity's main is the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        /// <summary>
        /// Rotation and the orthographic flag are ignored here, unlike Unity's projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float scale = Screen.height / (2f * orthographicSize);
            Vector3 local = p - transform.position;
            return new Vector3(local.x * scale + Screen.width / 2f, local.y * scale + Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float scale = 2f * orthographicSize / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * scale, (p.y - Screen.height / 2f) * scale, p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 origin = ScreenToWorldPoint(p);
            return new Ray(new Vector3(origin.x, origin.y, transform.position.z), Vector3.forward);
        }
    }
}
