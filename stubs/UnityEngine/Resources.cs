// Stand-in for Unity's UnityEngine.Resources: Load reads the text assets kept as
// <Root>/<path>.txt and gives a TextAsset; any other asset (prefabs, textures) is not there,
// so Load gives null as Unity does for a missing one.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string file = Path.Combine(Root, path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        // Nothing is held beyond what the game references.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
