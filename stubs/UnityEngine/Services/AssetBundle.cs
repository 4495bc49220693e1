// Stand-in for Unity's AssetBundle: the downloaded text lists asset names, one a line; each loads as a GameObject of that name.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly string[] names;

        internal AssetBundle(string list)
        {
            names = list.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s != "").ToArray();
        }

        // The first listed asset; null when the list is empty.
        public Object mainAsset => names.Length > 0 ? LoadAsset(names[0]) : null;

        public string[] GetAllAssetNames() => (string[])names.Clone();

        // A new prefab-like GameObject named name; null when the bundle does not list it.
        public Object LoadAsset(string name)
        {
            if (!names.Contains(name)) return null;
            var go = new GameObject(name);
            EngineHost.MakePrefab(go);
            return go;
        }

    }
}
