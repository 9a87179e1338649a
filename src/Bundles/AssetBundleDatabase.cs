namespace Bundles
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// The downloaded asset bundles, by descriptor.
    /// </summary>
    public static class AssetBundleDatabase
    {
        private static Dictionary<AssetBundleDescriptor, AssetBundle> bundles = new Dictionary<AssetBundleDescriptor, AssetBundle>();

        /// <summary>
        /// Raised when downloaded bundles arrive.
        /// </summary>
        public static event Action OnUpdated;

        /// <summary>
        /// The downloaded bundles arrive: they replace the ones held, and OnUpdated is raised.
        /// </summary>
        public static void BundlesDownloaded(Dictionary<AssetBundleDescriptor, AssetBundle> downloaded)
        {
            bundles = new Dictionary<AssetBundleDescriptor, AssetBundle>(downloaded);
            if (OnUpdated != null)
            {
                OnUpdated();
            }
        }

        public static List<AssetBundleDescriptor> GetDescriptorsByType(AssetBundleType type)
        {
            return bundles.Keys.Where(d => d.type == type).ToList();
        }

        public static AssetBundle GetBundleByDescriptor(AssetBundleDescriptor descriptor)
        {
            AssetBundle bundle;
            bundles.TryGetValue(descriptor, out bundle);
            return bundle;
        }
    }
}
