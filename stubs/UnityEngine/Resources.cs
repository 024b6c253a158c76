// Stand-in of the Unity engine, written for this game: the asset loader. The game's shipped assets
// are files in the folder "Resources" beside the running assembly (src/Game.csproj copies
// src/Resources there): "<path>.prefab" is a prefab in the text form that PrefabReader reads,
// "<path>.png" a texture, "<path>.mat" a material (its one line as a material is written in a
// prefab: the name, then the Resources path of its texture if it has one). Each is read once per path and kept. A prefab asset lies outside the
// scene (never woken, updated or found); Instantiate copies it into the scene. Where no file is
// shipped, null comes back, as Unity answers for a missing asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>The prefab's root, or its root's component of a Component type; else a texture, else a material.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            bool component = typeof(Component).IsAssignableFrom(systemTypeInstance);
            if (component || systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
            {
                var root = (GameObject)Find(path + ".prefab", file => PrefabReader.Read(file));
                if (component) return root == null ? null : root.GetComponent(systemTypeInstance);
                if (root != null) return root;
            }
            Object found = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
                found = Find(path + ".png", file =>
                {
                    var texture = new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(file) };
                    if (!texture.LoadImage(File.ReadAllBytes(file))) throw new InvalidDataException(file + ": not a PNG image");
                    return texture;
                });
            if (found == null && systemTypeInstance.IsAssignableFrom(typeof(Material)))
                found = Find(path + ".mat", file => PrefabReader.ReadMaterial(File.ReadAllLines(file).First(l => l.Trim().Length > 0 && !l.StartsWith("#")).Trim()));
            return found;
        }

        static Object Find(string relativePath, Func<string, Object> read)
        {
            Object asset;
            if (s_Loaded.TryGetValue(relativePath, out asset)) return asset;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", relativePath);
            if (!File.Exists(file)) return null;
            asset = read(file);
            s_Loaded[relativePath] = asset;
            return asset;
        }
    }
}
