// Engine stand-in: a text file loaded by Resources.
namespace UnityEngine
{
    /// <summary>
    /// Keeps the given bytes and decodes them as UTF-8 each time text is read.
    /// </summary>
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(data); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }
}
