namespace Bundles
{
    /// <summary>
    /// A bundle's name and type, as the bundle server lists it.
    /// </summary>
    public class AssetBundleDescriptor
    {
        public string name;

        public AssetBundleType type;

        public AssetBundleDescriptor(string name, AssetBundleType type)
        {
            this.name = name;
            this.type = type;
        }
    }
}
