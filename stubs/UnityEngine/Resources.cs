// Stand-in for UnityEngine's Resources (Unity is not on this machine): the host puts in the assets a Resources folder would hold, by path; LoadAll returns those under a folder.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        // Set by the host: asset path inside Resources (e.g. "Materials/Red") to the asset.
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = path.TrimEnd('/');
            return assets
                .Where(a => folder.Length == 0 || a.Key == folder || a.Key.StartsWith(folder + "/"))
                .Select(a => a.Value)
                .OfType<T>()
                .ToArray();
        }
    }
}
