// Engine stand-in: a texture; the stand-in draws nothing, so it holds only its size.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
