// Stand-in for the Unity engine's AssetBundle: not Unity; the start makes one from its assets.
namespace UnityEngine
{
    using System.Linq;

    /// <summary>
    /// A downloaded package of assets.
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly Object[] assets;

        public AssetBundle(params Object[] assets)
        {
            this.assets = assets;
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return assets.OfType<T>().ToArray();
        }
    }
}
