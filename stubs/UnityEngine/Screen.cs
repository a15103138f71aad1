// Stand-in for Unity's Screen, not the real engine: the window's settings, kept as values.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
        public static bool fullScreen;
        public static bool showCursor = true;
    }
}
