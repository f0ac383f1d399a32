// Engine stand-in: draws its object's mesh with a material; the stand-in draws nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;

        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }
}
