// Stand-in for Unity's Resources, not the real engine: text assets read from the Resources folder
// beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file))
                return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }
}
