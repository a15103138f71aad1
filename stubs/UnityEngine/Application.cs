// Stand-in for Unity's Application, not the real engine: scene loads go through the Engine stand-in.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void Quit() { Engine.Quitted = true; }

        // The folder named by GAME_DATA, else one under the user's home.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
