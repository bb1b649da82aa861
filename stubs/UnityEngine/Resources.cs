// Stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Host: folders searched for files (src/Resources is copied to the output's Resources folder).
        public static readonly List<string> Folders = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

        private static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(string, Type), Object> sLoaded = new Dictionary<(string, Type), Object>();

        // Host: the object becomes a prefab asset, out of the scene.
        public static void Register(string path, GameObject prefab)
        {
            prefab.transform.Detach();
            prefab.mIsAsset = true;
            prefab.RefreshActive();
            sPrefabs[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (sPrefabs.TryGetValue(path, out GameObject prefab))
            {
                if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    return prefab.mComponents.Find(systemTypeInstance.IsInstanceOfType);
                }
                return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : null;
            }
            if (!sLoaded.TryGetValue((path, systemTypeInstance), out Object asset))
            {
                asset = LoadFile(path, systemTypeInstance);
                sLoaded[(path, systemTypeInstance)] = asset;
            }
            return asset;
        }

        private static Object LoadFile(string path, Type type)
        {
            string name = Path.GetFileName(path);
            foreach (string folder in Folders)
            {
                string directory = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
                if (!Directory.Exists(directory))
                {
                    continue;
                }
                foreach (string file in Directory.GetFiles(directory))
                {
                    if (Path.GetFileNameWithoutExtension(file) != name)
                    {
                        continue;
                    }
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (type == typeof(Object))
                    {
                        // An untyped Load of an image file gives a Sprite here, whereas Unity
                        // returns its texture for an untyped Load.
                        type = extension == ".txt" || extension == ".json" ? typeof(TextAsset)
                            : extension == ".wav" || extension == ".mp3" || extension == ".ogg" ? typeof(AudioClip) : typeof(Sprite);
                    }
                    // A file is never loaded as a GameObject: only objects passed to Register load
                    // as prefabs, where Unity would load the prefab asset from its Resources
                    // folder.
                    Object asset = type == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file))
                        : type == typeof(Sprite) ? new Sprite()
                        : type == typeof(AudioClip) ? new AudioClip() : null;
                    if (asset != null)
                    {
                        asset.name = name;
                        return asset;
                    }
                }
            }
            return null;
        }

        internal static void Reset()
        {
            sPrefabs.Clear();
            sLoaded.Clear();
        }
    }
}
