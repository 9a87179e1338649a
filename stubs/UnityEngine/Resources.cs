// Stand-in for the Unity engine's Resources: not Unity; the start puts the assets there.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Assets by path.
    /// </summary>
    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        /// <summary>
        /// Puts an asset at that path, as the project's Resources folder would hold it.
        /// </summary>
        public static void Put(string path, Object asset)
        {
            assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        /// <summary>
        /// The assets of that type under that path.
        /// </summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return assets.Where(a => a.Key.StartsWith(path) && systemTypeInstance.IsInstanceOfType(a.Value))
                .Select(a => a.Value).ToArray();
        }
    }
}
