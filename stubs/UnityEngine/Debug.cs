// Stand-in for Unity's Debug, not the real engine: the log goes to standard error.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { System.Console.Error.WriteLine(message); }
    }
}
