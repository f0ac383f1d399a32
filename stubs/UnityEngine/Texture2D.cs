// Engine stand-in: a blank 2D texture.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public bool LoadImage(byte[] data)
        {
            // Decodes nothing and keeps the size; Unity decodes the PNG or JPG and resizes.
            return data != null && data.Length > 0;
        }

        public void Apply()
        {
        }
    }
}
