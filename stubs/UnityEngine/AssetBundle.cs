// Engine stand-in: a downloaded bundle of assets; what it holds is loaded by name as from Resources.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset
        {
            get { return null; }
        }

        public Object Load(string name)
        {
            return Resources.Load(name);
        }

        public Object Load(string name, System.Type type)
        {
            return Resources.Load(name, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }
}
