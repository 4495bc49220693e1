// Stand-in for Unity's Resources and TextAsset: assets are files in GAME_RESOURCES (.xml/.json/.txt as TextAsset, .mp3 as AudioClip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        // UTF-8, a byte order mark dropped.
        public string text
        {
            get { using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd(); }
        }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".xml", ".json" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // GAME_RESOURCES, else "Resources" beside the running assembly, else ./src/Resources.
        static string Folder
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return env;
                string beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
                return Directory.Exists(beside) ? beside : Path.Combine("src", "Resources");
            }
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // The first file named path.<ext> whose asset fits systemTypeInstance; the same object on each call; null when none.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(Folder, path);
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in textExtensions)
                    if (File.Exists(basePath + ext))
                        return Cached(basePath + ext, () => new TextAsset(File.ReadAllBytes(basePath + ext)), path);
            if (systemTypeInstance.IsAssignableFrom(typeof(AudioClip)) && File.Exists(basePath + ".mp3"))
                return Cached(basePath + ".mp3", () => AudioClip.FromMp3(File.ReadAllBytes(basePath + ".mp3"), Path.GetFileName(path)), path);
            return null;
        }

        static Object Cached(string file, Func<Object> make, string path)
        {
            string key = Path.GetFullPath(file);
            if (!loaded.TryGetValue(key, out Object asset) || asset == null)
            {
                asset = make();
                asset.name = Path.GetFileName(path);
                loaded[key] = asset;
            }
            return asset;
        }
    }
}
