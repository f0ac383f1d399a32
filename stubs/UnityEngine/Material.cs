// Engine stand-in: a material: its shader, texture and colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Color color = Color.white;
        public int renderQueue;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>
        /// Leaves renderQueue unset, unlike Unity, which copies it.
        /// </summary>
        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
        }
    }
}
